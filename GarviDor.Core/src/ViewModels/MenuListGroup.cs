/*
 * MenuListGroup is a list of MenuListContent entries tagged with a Key, the shape grouped list
 * views bind to; each entry carries a title, two icon paths, a url and an action to run when
 * selected.
 */
using System;
using System.Collections.Generic;

namespace GarviDor.Core.ViewModels
{
	public class MenuListGroup : List <MenuListContent>
	{
		//リストのキー
		public string Key{ get; set; }

		public MenuListGroup (string key, IEnumerable<MenuListContent> items) : base (items)
		{
			Key = key;
		}
	}

	public class MenuListContent{

		//メニュー表示名
		public string Title { get; set; }

		public string LeftIconFilePath { get; set; }

		public string RightIconFilePath { get; set; }

		//選択時の処理
		public Action SelectAction { get; set; }

		public string url {get; set;}
	}

}
