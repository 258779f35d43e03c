/*
 * Looks up a child's plans through DAOs on one connection opened at construction.
 * FindMyPlanByChildId returns a new empty MyPlan when none is found, so it never returns null.
 * FindMyPlanFBByChildId picks one matching MyPlanForRandom at random, or returns a new empty one
 * when none exists.
 */
using System;
using System.Linq;

using GarviDor.Core.Database;
using GarviDor.Core.Models.Dao;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.Loader;
using MvvmCross.Plugins.Sqlite;
using Acr.Settings;
using SQLite;

namespace GarviDor.Core.Services
{
    /// <summary>
    /// マイプランサービス
    /// </summary>
    public class MyPlanService : IMyPlanService
    {
        #region contractor
        /// <summary>
        /// connection
        /// </summary>
        private readonly SQLiteConnection _connection;

        /// <summary>
        /// Contractor
        /// </summary>
        /// <param name="factory">IMvxSqliteConnectionFactory</param>
        public MyPlanService(IMvxSqliteConnectionFactory factory) 
        {
            _connection = factory.GetConnection(LocalDatabase.DBFileName);
        }

        #endregion

          /// <summary>
        /// チャイルドIDからマイプランを取得する
        /// </summary>
        /// <param name="childId"></param>
        /// <returns></returns>
        public MyPlan FindMyPlanByChildId(string childId)
        {
            var myPlanDao = new MyPlanDao(_connection);
            // A null result here is replaced below by a new MyPlan.
            var myPlan = myPlanDao.FindByChildId(childId);
            //何かしらの手違いで見つからなかった場合もオブジェクトを返す
            if (myPlan == null)
                return new MyPlan();

            return myPlan;
        }

        /// <summary>
        /// FB用、チャイルドIDからマイプランをランダムに1件取得する
        /// </summary>
        /// <param name="childId"></param>
        /// <returns></returns>
        public MyPlanForRandom FindMyPlanFBByChildId(string childId)
        {
            var myPlanFBDao = new MyPlanForRandomDao(_connection);
            var myPlans = myPlanFBDao.FindByChildId(childId);
            if (myPlans.Count <= 0)
                return new MyPlanForRandom();

            // The upper bound of Next is exclusive, so with 3 plans the index is 0, 1 or 2.
            return myPlans[new Random().Next(0, myPlans.Count)];
        }
     }
}
