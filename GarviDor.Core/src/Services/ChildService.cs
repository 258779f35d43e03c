/*
 * Reads and deletes children through ChildDao on one connection opened at construction, and turns
 * a child into age or pregnancy figures with CalcDateLogic. GetChildDetail measures against
 * today's date in Japan time, using the birthday for a baby and the expected birthday for any
 * other type. GetChildGADimension picks the fetus or the first baby and hands it to
 * GetChildDetail.
 */
using System;
using System.Collections.Generic;

using GarviDor.Core.Database;
using GarviDor.Core.Enums;
using GarviDor.Core.Loader;
using GarviDor.Core.Models.Dao;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.Models.Logic;
using GarviDor.Core.Utils;
using TimeZone = GarviDor.Core.Utils.TimeZone;
using GarviDor.Core.Views;
using MvvmCross.Plugins.Sqlite;
using SQLite;

using System.Linq;

namespace GarviDor.Core.Services
{
    /// <summary>
    /// Name: ChildService
    /// Summary: constract with Child
    /// </summary>
    public class ChildService : IChildService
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
        public ChildService(IMvxSqliteConnectionFactory factory)
        {
            // Every DAO created in this class shares this one connection.
            _connection = factory.GetConnection(LocalDatabase.DBFileName);
        }

        #endregion
        public List<ChildDto> FindAllChilds()
        {

            ChildDao dao = new ChildDao(_connection);
            var result = dao.FindAllChilds();

            // A null DAO result passes through as null, while an empty list gives an empty list.
            if (result == null)
            {
                return null;
            }

            var childDto = new List<ChildDto>();

            foreach (var child in result)
            {
                ///  ChildDtoをつくる
                var dto = new ChildDto
                {
                    ChildID = child.ChildId,
                    ChildName = child.Name
                };
                childDto.Add(dto);
            }
            return childDto;
        }

        /// <summary>
        /// Unlike FindAllChilds, this returns the DAO's entities unconverted.
        /// </summary>
        public List<Child> FindAllChildren()
        {
            ChildDao dao = new ChildDao(_connection);
            return  dao.FindAllChilds();
        }

        /// <summary>
        /// 子供の情報を取得する。
        /// </summary>
        /// <returns></returns>
        public List<Child> FindBabys()
        {
            var dao = new ChildDao(_connection);
            var children = dao.FindBabys();
            return children;
        }

        /// <summary>
        /// 削除する。
        /// </summary>
        /// <param name="child"></param>
        public void Delete(Child child)
        {
            var dao = new ChildDao(_connection);
            dao.Delete(child);
        }

        public void DeleteAll()
        {
            var dao = new ChildDao(_connection);
            dao.DeleteAll();
        }


        public Child FindById(string childId)
        {
            var dao = new ChildDao(_connection);
            return dao.FindById(childId);
        }

        public Age GetChildDetail(Child child)
        {
            var birthday = DateUtil.DateFromYyyyMMddSlashString(child.Birthday);
            var expected_birthday = DateUtil.DateFromYyyyMMddSlashString(child.ExpectedBirthday);
            // Converts the current UTC time to Japan time and drops the time of day, so both
            // calculations compare whole days.
            var nowDate = TimeZone.UTCToJST(DateTime.UtcNow).Date;

            var ageLogic = new CalcDateLogic();

            // Any type other than Baby, not only Fetal, is treated as a pregnancy and measured
            // against the expected birthday.
            if (child.ChildType != (int)ChildType.Baby)
                return ageLogic.CalcPregnancyStatus(nowDate, expected_birthday);

            return ageLogic.CalcAge(nowDate, birthday);
        }

        /// <summary>
        /// 胎児が登録されているかどうか
        /// </summary>
        /// <returns>胎児がいればtrue</returns>
        public bool HasFetus()
        {
            var dao = new ChildDao(_connection);
            // Stops at the first fetal child, and an empty list gives false.
            foreach (var child in dao.FindAllChilds())
            {
                if (child.ChildType == (int)ChildType.Fetal)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 種別に応じた子供の年齢情報を取得する
        /// </summary>
        /// <param name="type">子供の種別</param>
        /// <returns>年齢情報。対象の子供がいなければnull</returns>
        public Age GetChildGADimension(ChildType type)
        {
            var dao = new ChildDao(_connection);
            Child child;
            if (type == ChildType.Fetal)
            {
                child = dao.FindFetus();
            }
            else
            {
                var babys = dao.FindBabys();
                // When several babies are registered, only the first in the DAO's order is used.
                if (babys == null || babys.Count() == 0)
                {
                    child = null;
                }
                else
                {
                    child = babys[0];
                }
            }

            if (child != null)
            {
                return GetChildDetail(child);
            }
            // No matching child gives null rather than an empty Age.
            return null;
        }
    }
}
