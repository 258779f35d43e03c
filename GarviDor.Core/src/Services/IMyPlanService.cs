using GarviDor.Core.Models.Entity;

namespace GarviDor.Core.Services
{
    /// <summary>
    /// Looks up My Plan data by child ID, either as benefit category data or as data for a
    /// pregnancy that cannot be identified.
    /// </summary>
    public interface IMyPlanService
    {
        /// <summary>
        /// 子供IDから子供情報を取得(給付区分データ)
        /// </summary>
        /// <param name="childId"></param>
        /// <returns></returns>
        MyPlan FindMyPlanByChildId(string childId);

        /// <summary>
        /// 子供IDから子供情報を取得(特定不能妊婦データ)
        /// </summary>
        /// <param name="childId"></param>
        /// <returns></returns>
        MyPlanForRandom FindMyPlanFBByChildId(string childId);
    }
}
