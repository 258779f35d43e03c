/*
 * Supplies one detail fragment per date string to the daily ViewPager. The fragments come from a
 * pool: four are prebuilt with view models from the list passed in, or new ones from the IoC
 * container. GetItem takes a fragment from the front of the pool and sets its view model's date,
 * and DestroyItem returns fragments to the end of the pool. GetItemPosition always reports
 * PositionNone, so NotifyDataSetChanged rebuilds every page. The CurrentPosition setter keeps
 * CurrentDate in step with the date list.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Support.V7.App;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using GarviDor.Core.Utils;
using GarviDor.Core.ViewModels;
using MvvmCross.Droid.Support.V4;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarviDor.Droid.Views
{
    /// <summary>
    /// ViewPager用のAdapter
    /// </summary>
    public class LGDailyScheduleViewAdapter : FragmentStatePagerAdapter
    {
        /// <summary>
        /// The list is held by reference, so it is the same list the caller built. SetDateList
        /// replaces the reference.
        /// </summary>
        private List<string> _dateList;
        /// <summary>
        /// Pool of idle fragments, taken from the front by GetAvailableView and added at the end by
        /// DestroyItem.
        /// </summary>
        private List<LGDailyDetailScheduleView> _convertViews;
        private List<LGDailyDetailScheduleViewModel> _viewModelList;
        /// <summary>
        /// Writing this public field directly skips the setter's check and leaves CurrentDate
        /// unchanged.
        /// </summary>
        public int _currentPosition;

        /// <summary>
        /// ViewPager用のAdapter
        /// </summary>
        /// <param name="fm"></param>
        /// <param name="activity"></param>
        /// <param name="dateList"></param>
        /// <param name="viewModelList"></param>
        public LGDailyScheduleViewAdapter(Android.Support.V4.App.FragmentManager fm, LGDailyScheduleView activity, List<string> dateList, List<LGDailyDetailScheduleViewModel> viewModelList) : base(fm)
        {
            this._dateList = dateList;
            this._viewModelList = viewModelList;
            this.SetUpAvailableViews();
        }

        /// <summary>
        /// カレント日付の取得と設定
        /// </summary>
        public DateTime CurrentDate { get; set; }
        /// <summary>
        /// カレント位置の取得と設定
        /// </summary>
        public int CurrentPosition
        {
            get { return _currentPosition; }
            set
            {
                // A negative value is ignored. A FindIndex result of -1 therefore leaves both the
                // position and the date as they were.
                if (value < 0)
                {
                    return;
                }
                this._currentPosition = value;
                // A position past the end of the list is stored, but CurrentDate keeps its
                // previous value.
                if (_dateList != null && _dateList.Count > _currentPosition)
                {
                    this.CurrentDate = DateUtil.DateFromYyyyMMddSlashString(_dateList[_currentPosition]);
                }
            }
        }

        /// <summary>
        /// Count
        /// </summary>
        public override int Count
        {
            get
            {
                return this._dateList.Count;
            }
        }

        /// <summary>
        ///ViewPagerの要素
        /// </summary>
        /// <param name="position">位置</param>
        /// <returns>帰り値の画面</returns>
        public override Android.Support.V4.App.Fragment GetItem(int position)
        {
            // The page's date is parsed from its "yyyy/MM/dd" string.
            DateTime displayDate = DateUtil.DateFromYyyyMMddSlashString(this._dateList[position]);
            var layout = this.GetAvailableView();
            // The date is put on the fragment's view model; the fragment loads that date's records
            // when it resumes.
            this.UpdateViewModelRequestParam(layout, displayDate);
            return layout;
        }

        /// <summary>
        /// DestroyItem
        /// </summary>
        /// <param name="container">container</param>
        /// <param name="position">position</param>
        /// <param name="objectValue">objectValue</param>
        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
        {
            var view = objectValue as LGDailyDetailScheduleView;
            if (view != null)
            {
                // The destroyed page's fragment goes back into the pool, so a later GetItem can
                // reuse it.
                this._convertViews.Add(view);
            }
            base.DestroyItem(container, position, objectValue);
        }

        public override int GetItemPosition(Java.Lang.Object objectValue)
        {
            // PositionNone makes the pager drop and re-request every page after
            // NotifyDataSetChanged, so a replaced date list is displayed from scratch.
            return PagerAdapter.PositionNone;
        }

        /// <summary>
        /// ViewPagerの表示する要素を初期化
        /// </summary>
        private void SetUpAvailableViews()
        {
            // The pool is built once, with four fragments. With a view model list of two,
            // fragments 0 and 1 reuse those view models, and fragments 2 and 3 get new ones from
            // IoC.
            if (this._convertViews == null || this._convertViews.Count == 0)
            {
                this._convertViews = new List<LGDailyDetailScheduleView>();
                for (var i = 0; i < 4; i++)
                {
                    var layout = new LGDailyDetailScheduleView();
                    LGDailyDetailScheduleViewModel vm;

                    if (_viewModelList.Count < i + 1)
                    {
                        vm = MvvmCross.Mvx.IoCConstruct<LGDailyDetailScheduleViewModel>();
                    }
                    else
                    {
                        vm = this._viewModelList[i];
                    }
                    layout.ViewModel = vm;
                    this._convertViews.Add(layout);
                }
            }
        }

        private LGDailyDetailScheduleView GetAvailableView()
        {
            // When the pool is empty, a fresh fragment with a new view model is created and added,
            // so a fragment is available to take.
            if (this._convertViews == null || this._convertViews.Count == 0)
            {
                var layout = new LGDailyDetailScheduleView();
                LGDailyDetailScheduleViewModel vm = MvvmCross.Mvx.IoCConstruct<LGDailyDetailScheduleViewModel>();
                layout.ViewModel = vm;
                this._convertViews.Add(layout);
            }
            // The first pooled fragment is taken and removed from the pool.
            var view = this._convertViews.FirstOrDefault();
            this._convertViews.RemoveAt(0);
            return view;
        }

        /// <summary>
        /// ViewModelのヴァルされteパラメータを設定
        /// </summary>
        /// <param name="fragment">日にちに該当するのFragment</param>
        /// <param name="date">日にち</param>
        private void UpdateViewModelRequestParam(LGDailyDetailScheduleView fragment, DateTime date)
        {
            if (fragment.ViewModel != null)
            {
                ((LGDailyDetailScheduleViewModel)fragment.ViewModel).Date = date;
            }
        }

        public void SetDateList(List<string> dateList)
        {
            // Only the reference changes. Callers follow with NotifyDataSetChanged and reposition
            // the pager.
            this._dateList = dateList;
        }
    }
}
