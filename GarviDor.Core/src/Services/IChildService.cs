using System.Collections.Generic;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.Http;
using GarviDor.Core.Enums;
using GarviDor.Core.Models.Logic;
using GarviDor.Core.Views;

namespace GarviDor.Core.Services
{
	/// <summary>
	/// FindAllChilds returns ChildDto objects and FindAllChildren returns Child entities. Their
	/// names differ only slightly, so choose by the return type the caller needs.
	/// </summary>
	public interface IChildService
	{
		/// <summary>
		/// Childs情報一覧を取得する
		/// </summary>
		List<ChildDto> FindAllChilds();

		/// <summary>
		/// Child情報一覧を取得する
		/// </summary>
		List<Child> FindAllChildren();

		/// <summary>
		/// IsHoldingChild = trueな赤ちゃん情報を取得する
		/// </summary>
		List<Child> FindBabys();

		/// <summary>
		/// IDからChild情報を取得する
		/// </summary>
		Child FindById(string childId);

		/// <summary>
		/// Child情報を削除する
		/// </summary>
		void Delete(Child child);

		/// <summary>
		/// Child情報をすべて削除する
		/// </summary>
		void DeleteAll();

		/// <summary>
		/// Childの詳細情報を取得する
		/// </summary>
		Age GetChildDetail(Child child);

		bool HasFetus();

		/// <summary>
		/// CalendarViewで使用する子どもの入力を取得する
		/// ※CalendarViewの子供は必ず1人だが下記の場合はand制約で取得する
		/// ・乳児
		/// ・後期乳幼児
		/// ・幼児
		/// ・未就学児
		/// </summary>
		Age GetChildGADimension(ChildType type);


	}
}
