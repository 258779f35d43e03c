/*
 * Upgrades a stored database version to UpdatedDBVersion one step at a time. Migration clamps the
 * start to 100, applies each version below the target through ApplyMigration, and reports the new
 * version through updateSucceedVersion after each step, so a stored version is only advanced past
 * steps that succeeded.
 */
using System;
using GarviDor.Core.Models.Logic;
using SQLite;
using MvvmCross.Core;
using MvvmCross.Platform;

namespace GarviDor.Core.Database
{
    public class LocalDatabaseMigration
    {
        // 実際、LocalDatabase#Initialization()で登録したテーブルの最大バージョン + 1、という値が理論的正解だが
        // 今回示した値とわざわざ同期を取り続けるほど、その2つは直結しているわけでもない
        // 過去においてMigrationが WHERE id < UpdatedDBVersion というSQLになっていたところから、
        // Migrationsに不要な記述があり、Migration対象のversionが修正時に含まれてしまう状況がおそらく発生した為、
        // 明示的にConstantバージョンで指定しておく
        public const int UpdatedDBVersion = 102;

        public void Migration(SQLiteConnection connection, int localDBVersion, Action<int> updateSucceedVersion)
        {
            // iosにおいては初期バージョンが99となっているため、特別処理
            if (localDBVersion < 100)
            {
                localDBVersion = 100;
            }

            int i = 0;
            // Example: stored 99 becomes 100; step 100 runs and reports 101, step 101 runs and
            // reports 102; stored 102 or above runs nothing.
            for (int target = localDBVersion; target < UpdatedDBVersion; target++)
            {
                this.ApplyMigration(connection, target);
                i++;
                updateSucceedVersion(localDBVersion + i);
            }
        }

        private void ApplyMigration(SQLiteConnection connection, int localDBVersion)
        {
            switch (localDBVersion)
            {
                case 100:
                    this.ApplyVersion101(connection);
                    break;

                case 101:
                    this.ApplyVersion101(connection);
                    break;
			}
        }

        private void ApplyVersion101(SQLiteConnection connection)
        {
            try
            {
                // A missing table yields no columns, so the reload is skipped and the step still
                // counts as done.
                if (connection.GetTableInfo("LGImageManage").Count > 0)
                {
                    connection.BeginTransaction();
                    connection.DeleteAll<LGImageManage>();
                    MasterDataLogic logic = new MasterDataLogic();
                    logic.InsertCSV<LGImageManage>(connection, "LGImageManageMaster.csv", false);
                    connection.Commit();
                }
            }
            catch (Exception)
            {
                connection.Rollback();
                // Rethrowing ends Migration's loop before any later version is reported.
                throw;
            }
        }
    }
}
