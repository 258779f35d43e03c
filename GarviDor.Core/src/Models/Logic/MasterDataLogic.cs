/*
 * Loads comma-separated master data into SQLite, one INSERT per line, into the table named after
 * the type argument T. InsertCSV reads a bundled resource and does nothing when that table already
 * holds rows. InsertDownloadNoticeCSV reads a file through the resolved IFileUtil and, before each
 * insert, keeps the read flag of any notice matching an existing one. Both build each statement
 * from that line's own column count and, when needTransaction is true, wrap all lines in one
 * transaction that a failure rolls back.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using GarviDor.Core.Loader;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.Utils;
using SQLite;
using MvvmCross.Platform;

namespace GarviDor.Core.Models.Logic
{
    /// <summary>
    /// マスターデータを操作するロジック。
    /// </summary>
    public class MasterDataLogic
    {
        /// <summary>
        /// Notice Tableに対して特別に更新処理を行う。
        /// 行削除を行わない。
        /// </summary>
        /// <param name="connection">Connection.</param>
        /// <param name="path">Path.</param>
        /// <param name="noticeList">Notice list.</param>
        /// <param name="needTransaction">If set to <c>true</c> need transaction.</param>
        public void InsertDownloadNoticeCSV<T>(SQLiteConnection connection, string path, System.Collections.Generic.List<Notice> noticeList, bool needTransaction = true) where T : new()
        {
            try
            {
                if (needTransaction)
                {
                    connection.BeginTransaction();
                }

                using (System.IO.StreamReader sr = Mvx.Resolve<IFileUtil>().GetReader(path))
                {
                    while (sr.Peek() > -1)
                    {
                        string data = sr.ReadLine();
                        // Every comma splits, so a line with n commas binds n + 1 values, and no
                        // value may itself contain a comma.
                        string[] array = data.Split(',');

                        // NoticeTableにてすでにIsNeedShowを参照している場合、参照したIsNeedShowを代入
                        array = UpdateIsNeedShow(array, noticeList);

                        // The statement is rebuilt for each line, so its placeholder count follows
                        // that line and must match the table's column count.
                        string sql = BuildInsertStatement(typeof(T).Name, array.Count());

                        // Values are bound by position as strings, in the order the table's
                        // columns are defined, because the statement names no columns.
                        connection.Execute(sql, array);
                    }
                }

                if (needTransaction)
                {
                    connection.Commit();
                }
            }
            catch (Exception)
            {
                // Rollback runs whenever a transaction is open, including one the caller opened
                // and passed in with needTransaction false.
                if (connection.IsInTransaction)
                {
                    connection.Rollback();
                }

                throw;
            }
        }

        /// <summary>
        /// CSVからマスターデータをinsertする。
        /// アプリ内のリソースのCSVを読んで、DBにinsertする。
        /// </summary>
        /// <param name="connection">SQLiteConnection</param>
        /// <param name="masterFileName">CSVファイル名</param>
        /// <param name="needTransaction">Transactionを貼るかどうか</param>
        public void InsertCSV<T>(SQLiteConnection connection, string masterFileName, bool needTransaction = true) where T : new()
        {
            // Any existing row skips the whole load, so the resource is only ever read into an
            // empty table.
            if (connection.Table<T>().ToList().Count > 0)
            {
                return;
            }

            try
            {
                //Transaction貼る場合は後始末もします。
                if (needTransaction)
                {
                    connection.BeginTransaction();
                }

                using (StreamReader sr = new StreamReader(ResourceLoader.GetObject(masterFileName)))
                {
                    while (sr.Peek() > -1)
                    {
                        string data = sr.ReadLine();

                        string[] array = data.Split(',');

                        var sql = BuildInsertStatement(typeof(T).Name, array.Count());

                        connection.Execute(sql, array);
                    }
                }

                if (needTransaction)
                {
                    connection.Commit();
                }
            }
            catch (Exception)
            {
                if (connection.IsInTransaction)
                {
                    connection.Rollback();
                }

                throw;
            }
        }

        /// <summary>
        /// Insert文を作る。
        /// 項目数からParameterの数を動的に設定する。
        /// </summary>
        /// <param name="tableName">挿入対象のTable名</param>
        /// <param name="columnCount">Insert文のカラム</param>
        /// <returns>Insert文</returns>
        private string BuildInsertStatement(string tableName, int columnCount)
        {
            StringBuilder sql = new StringBuilder();

            sql.Append("INSERT INTO ");
            sql.Append(tableName + " ");
            sql.Append("VALUES(");

            // Emits columnCount - 1 placeholders of '?, ' and then a final '?);'. With T named
            // Notice and 3 columns, the result is INSERT INTO Notice VALUES(?, ?, ?);
            for (int i = 0; i < columnCount - 1; i++)
            {
                sql.Append("?, ");
            }
            sql.Append("?);");

            return sql.ToString();
        }

        /// <summary>
        /// Noticeテーブルの既読チェックを保つために、新しい通知のIsNeedShowの値を更新する。
        /// </summary>
        /// <returns>The data array.</returns>
        /// <param name="dataArray">1行の表示コンテンツのCSVデータ</param>
        /// <param name="noticeList">古い通知情報リスト</param>
        private string[] UpdateIsNeedShow(string[] dataArray, System.Collections.Generic.List<Notice> noticeList)
        {
            // 初回起動時、Noticeテーブルのデータが無いので、DataArrayそのものを返却
            if(noticeList == null)
            {
                // Without earlier notices the line is inserted exactly as read from the file.
                return dataArray;
            }

            // 表示ファイル名
            string displayFileName = dataArray[1];
            // 開始日
            string startDate = dataArray[2];
            // 終了日
            string endDate = dataArray[3];    

            // Noticeテーブルから情報取得
            foreach(Notice noticeInfo in noticeList)
            {
                // 開始日、終了日、表示ファイル名が一緒かを判定
                if(displayFileName == noticeInfo.ContentPath &&
                    startDate == noticeInfo.StartDate && 
                    endDate == noticeInfo.EndDate && 
                    noticeInfo.IsNeedShow == false)
                {
                    // 一致していて、既読フラグが立っている場合のみ更新
                    dataArray[5] = "0";
                }
            }

            // The row needs at least six fields, because indexes 1, 2, 3 and 5 are read or
            // written. The array is changed in place and also returned.
            return dataArray;
        }
    }
}
