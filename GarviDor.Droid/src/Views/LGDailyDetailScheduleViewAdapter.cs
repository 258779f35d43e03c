/*
 * Builds the rows of a daily schedule list. Grouped schedule entries are flattened into one list
 * with a title row before each group, and GetView inflates a layout for each row kind, wiring
 * clicks to the public Action properties the host assigns. The memo row runs a small state machine
 * kept in one shared MemoViewHolder: flag 1 is empty and idle, 2 is typing, 3 is ready to save and
 * 4 shows a saved memo. Button clicks, text changes and touches on the editor or on the list move
 * it between these states. While typing or awaiting save through the button, the view pager found
 * on the hosting Activity is locked from paging, and saving hands the trimmed text to
 * SaveMemoAction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using GarviDor.Core.Enums;
using GarviDor.Core.Utils;
using GarviDor.Core.ViewModels;
using GarviDor.Droid.Views.Common;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace GarviDor.Droid.Views
{
    /// <summary>
    /// 日別詳細スケジュールAdapter
    /// </summary>
    public class LGDailyDetailScheduleViewAdapter : MvxAdapter, ITextWatcher, View.IOnTouchListener
    {
        /// <summary>
        /// _context must be an Activity, because the constructor casts it to look up the view
        /// pager. It also supplies the inflater, resources, display density and input-method
        /// service.
        /// </summary>
        private Context _context;
        /// <summary>
        /// Flat list of rows: one SectionTitle row per group, followed by that group's own items.
        /// GetView indexes into this list directly.
        /// </summary>
        private List<LGDailyScheduleContent> _scheduleList;

        /// <summary>
        /// Reassigned to the parent on every GetView call. The memo row installs this adapter as
        /// the list's touch listener, so a press on the list can end memo typing.
        /// </summary>
        private MvxListView listView;
        private LayoutInflater _inflater;

        /// <summary>
        /// Only one holder is kept. Each memo row built or rebound by GetView replaces it, and the
        /// button handler, text watcher and touch handler all act on whichever holder is current.
        /// Its flag and text are read before replacement, so a rebuilt memo row resumes the
        /// previous state.
        /// </summary>
        private MemoViewHolder memoViewHolder;
        /// <summary>
        /// MemoButtonStatesManage cases 1 and 4 turn paging off. Case 3 and every MemoLayoutInit
        /// call turn it back on.
        /// </summary>
        private NoScrollViewPager _viewPager;

        // Define event when clicked schedule.
        /// <summary>
        /// 予防接種, 健康診断ボタン フラグ メモ, 寝ない部分 クリック時処理.
        /// </summary>
        public Action<string> OpenInputScheduleViewAction { get; set; }
        /// <summary>
        /// 予防接種, 健康診断ボタン フラグ アクション.
        /// </summary>
        public Action<string> OpenChangeScheduleViewAction{ get; set; }
        /// <summary>
        /// 健康診断編集ボタン クリック時処理.
        /// </summary>
        public Action<string, string, string, int> OpenMhScheduleEditViewAction { get; set; }
        /// <summary>
        /// メモ アクション
        /// </summary>
        public Action<string, string> SaveMemoAction { get; set; }

        /// <summary>
        /// Builds the flat row list immediately from the groups; a null group list leaves it empty.
        /// </summary>
        public LGDailyDetailScheduleViewAdapter(
            Context context, IMvxAndroidBindingContext bindingContext, List<LGDailyScheduleGroup> scheduleGroupList)
            : base(context, bindingContext)
        {
            _context = context;
            _inflater = (LayoutInflater)_context.GetSystemService(Context.LayoutInflaterService);
            _scheduleList = new List<LGDailyScheduleContent>();
            SetItemsSource(scheduleGroupList);
            // The pager is looked up in the hosting Activity's layout, not in a list row, and is
            // only used once a memo row is laid out.
            _viewPager = ((Activity)_context).FindViewById<NoScrollViewPager>(Resource.Id.detailScheduleViewPager);
        }

        #region Data initialization.

        /// <summary>
        /// Appends to _scheduleList rather than replacing it, so a rebuild must clear it first, as
        /// SetScheduleList does. Example: groups A {x, y} and B {z} give [title A, x, y, title B,
        /// z], and each title row takes its group key as Title.
        /// </summary>
        private void SetItemsSource(List<LGDailyScheduleGroup> scheduleGroupList)
        {
            // A null list returns before ItemsSource is assigned, leaving any rows already
            // collected in place.
            if (scheduleGroupList == null)
            {
                return;
            }
            foreach (var scheduleGroup in scheduleGroupList)
            {
                _scheduleList.Add(new LGDailyScheduleContent()
                {
                    Title = scheduleGroup.Key,
                    ScheduleType = (int)DailyScheduleTypeEnum.SectionTitle
                });
                foreach (var scheduleContent in scheduleGroup)
                {
                    _scheduleList.Add(scheduleContent);
                }
            }
            // The same list instance is assigned each time, so later rebuilds mutate the list the
            // base adapter already holds.
            this.ItemsSource = _scheduleList;
        }
        #endregion

        #region Data indiction.
        /// <summary>
        /// Create DetailScheduleView.
        /// </summary>
        /// <param name="position">Position is correct.</param>
        /// <param name="convertView">Previous view.</param>
        /// <param name="parent">Is the ViewGroup.</param>
        /// <returns>One of the DetailScheduleViewControl.</returns>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Only the memo row reuses convertView. Every other row kind inflates a fresh layout
            // on each call, and a ScheduleType matching no case returns null.
            View view = null;

            listView = (MvxListView)parent;

            // position indexes the flat list built by SetItemsSource, title rows included.
            var schedule = _scheduleList[position];

            switch (schedule.ScheduleType)
            {
                case (int)DailyScheduleTypeEnum.SectionTitle:
                    view = _inflater.Inflate(Resource.Layout.Item_ScheduleDetailSection, parent, false);

                    var itemHeader = view.FindViewById<TextView>(Resource.Id.scheduleDetailSectionTxt);
                    itemHeader.Text = schedule.Title;
                    break;

                // Three sub-header kinds share one layout and background colour. Only the vaccine
                // header picks its icon from a status; the other two use fixed icons.
                case (int)DailyScheduleTypeEnum.VaccineHeader:
                    view = _inflater.Inflate(Resource.Layout.Item_ScheduleDetailSubHeader, parent, false);

                    view.SetBackgroundColor(_context.Resources.GetColor(Resource.Color.LGDailyDetailScheduleAdapterClassColor));
                    var vaccineHeaderTitle = view.FindViewById<TextView>(Resource.Id.scheduleDetailSubHeaderTxt);
                    var vaccineHeaderImage = view.FindViewById<ImageView>(Resource.Id.scheduleDetailSubHeaderImg);

                    vaccineHeaderTitle.Text = schedule.Title;
                    SetVaccineHeaderStatusImg(vaccineHeaderImage, schedule.VaccineStatus);
                    break;

                case (int)DailyScheduleTypeEnum.InfantMedicalExamHeader:
                    view = _inflater.Inflate(Resource.Layout.Item_ScheduleDetailSubHeader, parent, false);

                    view.SetBackgroundColor(_context.Resources.GetColor(Resource.Color.LGDailyDetailScheduleAdapterClassColor));
                    var healthHeaderTitle = view.FindViewById<TextView>(Resource.Id.scheduleDetailSubHeaderTxt);
                    var healthHeaderImg = view.FindViewById<ImageView>(Resource.Id.scheduleDetailSubHeaderImg);

                    healthHeaderTitle.Text = schedule.Title;
                    healthHeaderImg.SetImageResource(Resource.Drawable.ico_event_s_xxhdpi);
                    break;

                case (int)DailyScheduleTypeEnum.EventHeader:
                    view = _inflater.Inflate(Resource.Layout.Item_ScheduleDetailSubHeader, parent, false);

                    view.SetBackgroundColor(_context.Resources.GetColor(Resource.Color.LGDailyDetailScheduleAdapterClassColor));
                    var maternityHeaderTitle = view.FindViewById<TextView>(Resource.Id.scheduleDetailSubHeaderTxt);
                    var maternityHeaderImg = view.FindViewById<ImageView>(Resource.Id.scheduleDetailSubHeaderImg);

                    maternityHeaderTitle.Text = schedule.Title;
                    maternityHeaderImg.SetImageResource(Resource.Drawable.ico_health_s_xxhdpi);
                    break;

                case (int)DailyScheduleTypeEnum.VaccineItem:
                    view = _inflater.Inflate(Resource.Layout.Item_LGScheduleDetailVaccine, parent, false);
                    var vaccineTitle = view.FindViewById<TextView>(Resource.Id.txtDetailVaccineName);
                    var vaccineAux = view.FindViewById<ImageView>(Resource.Id.arrowPic);
                    var divider = view.FindViewById(Resource.Id.itemDividerRow);
                    vaccineTitle.Text = schedule.Title;
                    // For an unvaccinated item, the first and last unvaccinated vaccine items with
                    // the same ChildId are searched across the whole flat list. Only the last one
                    // gets the visible divider and a 32 dp row height, and the arrow is hidden on
                    // every unvaccinated item.
                    if (schedule.VaccineStatus == (int)VaccineStatusEnum.UnVaccination)
                    {
                        LGDailyScheduleContent schedule1 =
                             _scheduleList.First
                                (o => (o.ChildId == _scheduleList[position].ChildId &&
                                    o.ScheduleType == (int)DailyScheduleTypeEnum.VaccineItem &&
                                    o.VaccineStatus == (int)VaccineStatusEnum.UnVaccination));
                        _scheduleList.IndexOf(schedule1);

                        LGDailyScheduleContent schedule2 =
                            _scheduleList.Last
                                (o => (o.ChildId == _scheduleList[position].ChildId &&
                                    o.ScheduleType == (int)DailyScheduleTypeEnum.VaccineItem &&
                                    o.VaccineStatus == (int)VaccineStatusEnum.UnVaccination));
                        // Items earlier in the run keep whatever divider visibility and height the
                        // inflated layout gives them.
                        if (_scheduleList.LastIndexOf(schedule2) == position)
                        {
                            divider.Visibility = ViewStates.Visible;
                            // The height is written into the row's own LayoutParameters, which are
                            // assigned back so the new height takes effect.
                            var layoutParams = view.LayoutParameters;
                            layoutParams.Height = Dip2px(_context, 32F);
                            view.LayoutParameters = layoutParams;
                        }
                        vaccineAux.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        // Otherwise the run of vaccinated items for the same child is located by
                        // its first and last index in the flat list. Only the last item in that
                        // run gets the divider, the 32 dp height and a visible arrow.
                        LGDailyScheduleContent schedule3 =
                             _scheduleList.First
                                (o => (o.ChildId == _scheduleList[position].ChildId &&
                                    o.ScheduleType == (int)DailyScheduleTypeEnum.VaccineItem &&
                                    o.VaccineStatus == (int)VaccineStatusEnum.Vaccinated));
                        int firstIndex = _scheduleList.IndexOf(schedule3);

                        LGDailyScheduleContent schedule4 =
                            _scheduleList.Last
                                (o => (o.ChildId == _scheduleList[position].ChildId &&
                                    o.ScheduleType == (int)DailyScheduleTypeEnum.VaccineItem &&
                                    o.VaccineStatus == (int)VaccineStatusEnum.Vaccinated));
                        int lastIndex = _scheduleList.LastIndexOf(schedule4);
                        // count is the number of rows from the first to the last match. For
                        // example, a first index of 5 and a last index of 7 give 3.
                        int count = lastIndex - firstIndex + 1;
                        if (lastIndex == position)
                        {
                            divider.Visibility = ViewStates.Visible;
                            var layoutParams = view.LayoutParameters;
                            layoutParams.Height = Dip2px(_context, 32F);
                            view.LayoutParameters = layoutParams;
                            // All three values are in dp and grow by 22 for each row beyond the
                            // first. The arrow's top margin is half the span height minus the
                            // arrow's centre offset. For count 3 this gives 108 / 2 - 87 = -33 dp,
                            // a negative margin that lifts the arrow upward. For count 1 it gives
                            // 64 / 2 - 43 = -11 dp.
                            var devideViewHeight = 32 + (count - 1) * 22 + 32;
                            var imageHalfHeight = 32 + (count - 1) * 22 + 11;
                            var paddingHeight = devideViewHeight / 2f - imageHalfHeight;
                            vaccineAux.Visibility = ViewStates.Visible;
                            // Nothing changes unless the arrow's layout params support margins.
                            // The right margin is 16 dp, and the left and bottom margins are 0.
                            SetViewMargins(vaccineAux, 0, Dip2px(_context, paddingHeight), Dip2px(_context, 16), 0);
                        }
                    }

                    // A row directly followed by a DividerRow hides its own divider line, leaving
                    // the divider row as the only separator. This reads the next entry, so these
                    // item kinds require a following row in the list.
                    if (_scheduleList[position + 1].ScheduleType == (int)DailyScheduleTypeEnum.DividerRow)
                    {
                        divider.Visibility = ViewStates.Gone;
                    }
                    break;

                case (int)DailyScheduleTypeEnum.EventItem:
                    view = _inflater.Inflate(Resource.Layout.Item_ScheduleDetailItem, parent, false);

                    var vaccineItemTitle = view.FindViewById<TextView>(Resource.Id.scheduleDetailItemVaccineTitle);
                    vaccineItemTitle.Text = schedule.Title;
                    // Bolding is applied through the text paint rather than through a typeface.
                    vaccineItemTitle.Paint.FakeBoldText = true;

                    if (_scheduleList[position + 1].ScheduleType == (int)DailyScheduleTypeEnum.DividerRow)
                    {
                        view.FindViewById(Resource.Id.itemDividerRow).Visibility = ViewStates.Gone;
                    }
                    break;

                case (int)DailyScheduleTypeEnum.MaternityHealthExamItem:
                    view = _inflater.Inflate(Resource.Layout.Item_ScheduleDetailMaternityCheck, parent, false);

                    var maternityTitle = view.FindViewById<TextView>(Resource.Id.scheduleReservation);
                    var maternityAux = view.FindViewById<ImageView>(Resource.Id.maternityArrowPic);
                    var maternityCheckButton = view.FindViewById<ImageButton>(Resource.Id.maternityCheckButton);
                    maternityTitle.Text = schedule.Title;
                    maternityTitle.Paint.FakeBoldText = true;
                    // Status 0 shows the edit-style button background; any other value shows the
                    // check-style one.
                    if (schedule.VaccineStatus == 0)
                    {
                        maternityCheckButton.SetBackgroundResource(Resource.Drawable.ScheduleButtonEditBackground);
                    }
                    else
                    {
                        maternityCheckButton.SetBackgroundResource(Resource.Drawable.MaternityHealthExamCheckBackground);
                    }
                    // The arrow appears only when SubTitle holds text. Otherwise it keeps the
                    // visibility set in the layout.
                    if (!String.IsNullOrEmpty(schedule.SubTitle))
                    {
                        maternityAux.Visibility = ViewStates.Visible;
                    }
                    // The handler captures this row's schedule and passes its child id, schedule
                    // id, SubTitle and status, read at the moment of the click.
                    maternityCheckButton.Click += (sender, e) =>
                    {
                        if (this.OpenMhScheduleEditViewAction != null)
                        {
                            // Open HealthyCheckEditView.
                            this.OpenMhScheduleEditViewAction(schedule.ChildId, schedule.Id, schedule.SubTitle, schedule.VaccineStatus);
                        }
                    };
                    break;
                    
                case (int)DailyScheduleTypeEnum.InfantMedicalExamItem:
                    view = _inflater.Inflate(Resource.Layout.Item_ScheduleDetailItem, parent, false);

                    var healthyItemTitle = view.FindViewById<TextView>(Resource.Id.scheduleDetailItemVaccineTitle);
                    healthyItemTitle.Text = schedule.Title;
                    healthyItemTitle.Paint.FakeBoldText = true;

                    if (_scheduleList[position + 1].ScheduleType == (int)DailyScheduleTypeEnum.DividerRow)
                    {
                        view.FindViewById(Resource.Id.itemDividerRow).Visibility = ViewStates.Gone;
                    }
                    break;

                case (int)DailyScheduleTypeEnum.Button:
                    view = _inflater.Inflate(Resource.Layout.Item_LGScheduleDetailButton, parent, false);

                    var hospitalInfo = view.FindViewById<LinearLayout>(Resource.Id.hospitalInfo);
                    hospitalInfo.Visibility = ViewStates.Gone;
                    var button = (ImageButton)view.FindViewById(Resource.Id.scheduleDetailButton);
                    var txtButton = (TextView)view.FindViewById(Resource.Id.scheduleDetailButtonTxt);

                    // Precedence is as follows. A non-empty SubTitle swaps the image button for
                    // the text label and attaches no click handler. Otherwise a Vaccinated status
                    // gets the change-style button, which opens OpenChangeScheduleViewAction. Any
                    // other status keeps the layout's button, which opens
                    // OpenInputScheduleViewAction. Both callbacks receive only the ChildId.
                    if (!String.IsNullOrEmpty(schedule.SubTitle))
                    {
                        button.Visibility = ViewStates.Gone;
                        txtButton.Visibility = ViewStates.Visible;
                    }
                    else if (schedule.VaccineStatus == (int)VaccineStatusEnum.Vaccinated)
                    {
                        if (!String.IsNullOrEmpty(schedule.HospitalName))
                        {
                            //予防接種
                            hospitalInfo.Visibility = ViewStates.Gone;
                            //病院名
                            var hospitalNameView = view.FindViewById<TextView>(Resource.Id.hospitalName);
                            hospitalNameView.Text = schedule.HospitalName;
                        }
                        button.SetBackgroundResource(Resource.Drawable.DailySchedulerChangeButtonBackground);
                        button.Click += (sender, e) =>
                        {
                            if (this.OpenChangeScheduleViewAction != null)
                            {
                                this.OpenChangeScheduleViewAction(schedule.ChildId);
                            }
                        };
                    }
                    else
                    {
                        button.Click += (sender, e) =>
                        {
                            if (this.OpenInputScheduleViewAction != null)
                            {
                                // Open InputScheduleView.
                                this.OpenInputScheduleViewAction(schedule.ChildId);
                            }
                        };
                    }
                    break;

                // Divider rows carry no data. Item rows placed just before them hide their own
                // divider line.
                case (int)DailyScheduleTypeEnum.DividerRow:
                    view = _inflater.Inflate(Resource.Layout.Item_LGScheduleDetailDividerRow, parent, false);
                    break;

                case (int)DailyScheduleTypeEnum.ChildNameItem:
                    view = _inflater.Inflate(Resource.Layout.Item_LGScheduleChildName, parent, false);

                    var scheduleChildName = view.FindViewById<TextView>(Resource.Id.scheduleChildName);
                    // Mutate gives this TextView its own drawable state, so recolouring does not
                    // alter other views that share the same background resource.
                    var drawable = (GradientDrawable)scheduleChildName.Background.Mutate();

                    // The enum's display description is used as a hex colour after '#'. The
                    // settings checks below may replace it. The tab-bar setting reads the same
                    // number as a FetusIconColorType, and the icon-colour setting repeats the
                    // child colour. With neither setting on, ChildType 1 gives the baby colour and
                    // any other value the fetal colour. ChildImgColor must hold a value, since
                    // .Value is read before any setting is checked.
                    drawable.SetColor(Color.ParseColor("#" + EnumUtil<ChildIconColorType>.DisplayDescription((ChildIconColorType)schedule.ChildImgColor.Value)));

                    if (SettingsManager.Settings.SolneraAppTabBarLinearIsShow)
                    {
                        drawable.SetColor(Color.ParseColor("#" + EnumUtil<FetusIconColorType>.DisplayDescription((FetusIconColorType)schedule.ChildImgColor.Value)));
                    }
                    else if (SettingsManager.Settings.ChildIconAndColorChooseEnabled)
                    {
                        drawable.SetColor(Color.ParseColor("#" + EnumUtil<ChildIconColorType>.DisplayDescription((ChildIconColorType)schedule.ChildImgColor.Value)));
                    }
                    else if (schedule.ChildType.Equals(1))
                    {
                        // baby type
                        drawable.SetColor(_context.Resources.GetColor(Resource.Color.LGDailyDetailScheduleAdapterBabyNameBackgroundColor));
                    }
                    else
                    {
                        // prenatal type
                        drawable.SetColor(_context.Resources.GetColor(Resource.Color.LGDailyDetailScheduleAdapterFetalNameBackgroundColor));
                    }

                    scheduleChildName.Background = drawable;
                    scheduleChildName.Text = schedule.Title;
                    break;
                    
                case (int)DailyScheduleTypeEnum.MemoItem:

                    // Captured before a new holder can replace the field, so a memo row rebuilt
                    // after scrolling or a list refresh restores the flag and the typed text. With
                    // no holder yet, flag 0 and empty text lead MemoLayoutInit to its default
                    // branches.
                    int memoButtonStatesFlag = (memoViewHolder == null) ? 0 : memoViewHolder.memoButtonStatesFlag;
                    string previousMemoText = (memoViewHolder == null) ? "" : memoViewHolder.memoEditor.Text;

                    // A convertView is reused only when it carries the memo tag. Recycled views of
                    // other kinds, or no view at all, cause a fresh inflate and a new holder.
                    if (convertView == null || (convertView != null && convertView.GetTag(Resource.Id.scheduleMemoViewTag) == null))
                    {
                        view = _inflater.Inflate(Resource.Layout.Item_ScheduleDetailMemo, parent, false);
                        memoViewHolder = new MemoViewHolder(view, schedule);
                        // Bind events for each elements.
                        memoViewHolder.memoButton.Click += (sender, e) =>
                        {
                            // The click reads the adapter's current holder rather than the one
                            // created here, so the state machine advances from whatever flag the
                            // shared holder holds at click time.
                            MemoButtonStatesManage(memoViewHolder.memoButtonStatesFlag, memoViewHolder._schedule);
                        };
                        view.SetTag(Resource.Id.scheduleMemoViewTag, memoViewHolder);
                    }
                    else
                    {
                        view = convertView;
                        memoViewHolder = (MemoViewHolder)view.GetTag(Resource.Id.scheduleMemoViewTag);
                        // A reused holder is repointed at this row's schedule, so the next save
                        // click writes to the right entry.
                        memoViewHolder._schedule = schedule;
                    }

                    MemoLayoutInit(schedule, previousMemoText, memoButtonStatesFlag);
                    // The adapter itself is the text watcher and the touch listener. These are
                    // attached on every bind of the memo row, and AfterTextChanged and OnTouch
                    // then act on the shared holder.
                    memoViewHolder.memoEditor.AddTextChangedListener(this);
                    memoViewHolder.memoEditor.SetOnTouchListener(this);
                    // A press on the list itself ends typing; see OnTouch.
                    listView.SetOnTouchListener(this);
                    break;
            }

            return view;
        }

        /// <summary>
        /// Status 0 and Vaccinated each have their own icon, and every other value falls to the
        /// third icon.
        /// </summary>
        private void SetVaccineHeaderStatusImg(ImageView imageView, int vaccineStatus)
        {
            if (vaccineStatus == 0)
            {
                imageView.SetImageResource(Resource.Drawable.ico_guide_s_xxhdpi);
            }
            else if (vaccineStatus == (int)VaccineStatusEnum.Vaccinated)
            {
                imageView.SetImageResource(Resource.Drawable.ico_will_s_xxhdpi);
            }
            else
            {
                imageView.SetImageResource(Resource.Drawable.ico_done_s_xxhdpi);
            }
        }

        #endregion

        #region Update View
        /// <summary>
        /// メモ情報を更新する
        /// </summary>
        /// <param name="list">メモ情報</param>
        public void SetScheduleList(List<LGDailyScheduleGroup> list)
        {
            // Clearing first is required because SetItemsSource only appends.
            _scheduleList.Clear();
            SetItemsSource(list);
        }
        #endregion

        /// <summary>
        /// Converts dp to pixels, rounding to the nearest value. 32 dp at density 3.0 gives 96 +
        /// 0.5, truncated to 96. Negative input, such as the arrow margin, truncates toward zero:
        /// -33 dp at 3.0 gives -99 + 0.5 = -98.5, which becomes -98.
        /// </summary>
        private int Dip2px(Context context, float dipValue)
        {
            float scale = context.Resources.DisplayMetrics.Density;
            return (int)(dipValue * scale + 0.5f);
        }

        private void SetViewMargins(View view, int left, int top, int right, int bottom)
        {
            // Views whose layout params carry no margins are left untouched. Otherwise the margins
            // are set and a relayout is requested.
            if (view.LayoutParameters is ViewGroup.MarginLayoutParams)
            {
                ViewGroup.MarginLayoutParams marginParams = (ViewGroup.MarginLayoutParams)view.LayoutParameters;
                marginParams.SetMargins(left, top, right, bottom);
                view.RequestLayout();
            }
        }

        #region Interface ITextWatcher.

        /// <summary>
        /// Typing while in state 2 switches to the state 3 layout, so the button offers saving once
        /// the text changes. Text written by the state methods while the flag is not 2 changes
        /// nothing here.
        /// </summary>
        public void AfterTextChanged(IEditable s)
        {
            if (memoViewHolder.memoButtonStatesFlag == 2)
            {
                // Currently being edited.
                RefreshLayout_SaveState_MemoNotNull();
            }
        }

        public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after)
        {
            // NOP
        }

        public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
        {
            // NOP
        }

        #endregion

        #region Interface IOnTouchListener.
        /// <summary>
        /// Coordinates of the last press and move on the memo editor, used to tell a vertical drag
        /// from a horizontal one.
        /// </summary>
        float mDownX;
        float mDownY;
        float mMoveX;
        float mMoveY;

        /// <summary>
        /// Handles two sources. On the memo editor it decides whether the parent may take over
        /// scrolling and reopens typing from state 3. On the list view a press drops focus, hides
        /// the keyboard and moves typing to the save state. It always returns false, so the touched
        /// view still performs its own handling.
        /// </summary>
        public bool OnTouch(View v, MotionEvent ev)
        {
            if (v.Id == Resource.Id.scheduleMemoEditor)
            {
                switch (ev.Action)
                {
                    case MotionEventActions.Down:

                        mDownX = ev.GetX();
                        mDownY = ev.GetY();

                        // Parents are told not to intercept from the press onward, so the editor
                        // can scroll its own text.
                        v.Parent.RequestDisallowInterceptTouchEvent(true);

                        if (memoViewHolder.memoButtonStatesFlag == 3)
                        {
                            // A press on the editor in state 3 returns it to typing (state 2) and
                            // asks for the keyboard. The pager lock is not changed on this path.
                            RefreshLayout_InputtingState();

                            var inputMethodManager = (InputMethodManager)_context.GetSystemService(Context.InputMethodService);
                            if (inputMethodManager != null)
                            {
                                inputMethodManager.ShowSoftInput(v, 0);
                            }
                        }

                        break;

                    case MotionEventActions.Move:

                        mMoveX = ev.GetX();
                        mMoveY = ev.GetY();
                        // A mostly vertical drag stays with the editor, while a horizontal drag or
                        // an exact tie lets the parent intercept again. Example: a press at (10,
                        // 10) and a move to (14, 40) give 4 < 30, so the editor keeps the gesture.
                        if (Math.Abs(mMoveX - mDownX) < Math.Abs(mMoveY - mDownY))
                        {
                            v.Parent.RequestDisallowInterceptTouchEvent(true);
                        }
                        else
                        {
                            v.Parent.RequestDisallowInterceptTouchEvent(false);
                        }

                        break;

                    case MotionEventActions.Cancel:

                    case MotionEventActions.Up:

                        // Release or cancellation always hands interception control back to the
                        // parent.
                        v.Parent.RequestDisallowInterceptTouchEvent(false);

                        break;
                    default:
                        break;
                }
            }

            if (v.Id == Resource.Id.dailyScheduleListView && ev.Action == MotionEventActions.Down)
            {
                // Release focus in EditText.
                v.Focusable = true;
                // Making the list focusable and requesting focus pulls focus away from the editor
                // before the keyboard is hidden.
                v.FocusableInTouchMode = true;
                v.RequestFocus();

                var inputMethodManager = (InputMethodManager)_context.GetSystemService(Context.InputMethodService);
                if (inputMethodManager != null)
                {
                    inputMethodManager.HideSoftInputFromWindow(v.WindowToken, 0);
                }

                // Save current memo.
                if (memoViewHolder.memoButtonStatesFlag == 2)
                {
                    // A memo in state 2 moves to state 3; other states keep their current layout.
                    RefreshLayout_SaveState_MemoNotNull();
                }
            }

            return false;
        }

        #endregion

        #region MemoLayoutInit

        /// <summary>
        /// Chooses the layout for a freshly bound memo row from the saved Title and the state
        /// carried over from the previous holder. With no saved memo, state 3 restores the earlier
        /// text in the save layout, state 2 resumes typing, and anything else shows the empty
        /// primary layout. With a saved memo, state 3 again restores the earlier text; otherwise
        /// the saved text is shown in the edit layout.
        /// </summary>
        private void MemoLayoutInit(LGDailyScheduleContent schedule, string previousText, int statesFlag)
        {
            // Paging is reopened first; the typing and save branches lock it again.
            _viewPager.IsCanScroll = true;

            if (String.IsNullOrEmpty(schedule.Title))
            {
                if (statesFlag == 3)
                {
                    //編集
                    MemoButtonStatesManage(4, schedule, previousText);
                }
                else if (statesFlag == 2)
                {
                    MemoButtonStatesManage(1, schedule);
                }
                else
                {
                    RefreshLayout_PrimaryState();
                }
            }
            else
            {
                //編集
                if (statesFlag == 3)
                {
                    MemoButtonStatesManage(4, schedule, previousText);
                }
                else
                {
                    RefreshLayout_EditState();
                    memoViewHolder.memoEditor.Text = schedule.Title;
                }
            }
        }

        /// <summary>
        /// Performs the button action keyed by the current state: 1 opens typing, 2 does nothing, 3
        /// saves, and 4 turns a shown memo into the save layout. MemoLayoutInit also calls it with
        /// 1 and 4 to restore a state, passing the earlier text with 4.
        /// </summary>
        private void MemoButtonStatesManage(int statesFlag, LGDailyScheduleContent schedule, string previousText = null)
        {
            switch (statesFlag)
            {
                case 1:
                    // RefreshLayout_InputingState

                    _viewPager.IsCanScroll = false;
                    RefreshLayout_InputtingState();
                    break;
                case 2:
                    break;
                case 3:
                    // Saving memo, click save buttom.
                    _viewPager.IsCanScroll = true;
                    // Trimming writes back into the editor while the flag is 3, so
                    // AfterTextChanged does not react to it.
                    memoViewHolder.memoEditor.Text = memoViewHolder.memoEditor.Text.Trim();
                    if (String.IsNullOrEmpty(memoViewHolder.memoEditor.Text))
                    {
                        // An empty trimmed memo sets Title to null, so MemoLayoutInit later treats
                        // the row as having no memo.
                        schedule.Title = null;
                    }
                    else
                    {
                        schedule.Title = memoViewHolder.memoEditor.Text;
                    }

                    if (this.SaveMemoAction != null)
                    {
                        // SaveMemoAction receives the trimmed text, which may be empty. Title has
                        // already been updated before it runs.
                        this.SaveMemoAction(schedule.Id, memoViewHolder.memoEditor.Text);
                    }

                    // After saving, an empty memo returns to state 1, and a non-empty one goes to
                    // state 4 showing the stored text.
                    if (String.IsNullOrEmpty(memoViewHolder.memoEditor.Text))
                    {
                        RefreshLayout_PrimaryState();
                    }
                    else
                    {
                        RefreshLayout_EditState();
                        memoViewHolder.memoEditor.Text = schedule.Title;
                    }
                    break;
                case 4:
                    // RefreshLayout_SaveState

                    _viewPager.IsCanScroll = false;
                    // previousText is null when no earlier text is passed, and in that case the
                    // editor keeps its current content.
                    if (previousText != null)
                    {
                        memoViewHolder.memoEditor.Text = previousText;
                    }
                    RefreshLayout_SaveState_MemoNotNull();
                    break;
            }
        }

        /// <summary>
        /// State 1 shows a centred single-line hint with no background. The editor cannot take
        /// focus, so typing begins only through the button.
        /// </summary>
        private void RefreshLayout_PrimaryState()
        {
            memoViewHolder.memoButtonStatesFlag = 1;
            // Set Initial Value.
            memoViewHolder.memoEditor.Hint = "予定はありません";
            memoViewHolder.memoEditor.TextSize = 16;
            memoViewHolder.memoEditor.Gravity = GravityFlags.Center;
            memoViewHolder.memoEditor.SetSelection(memoViewHolder.memoEditor.Text.Length);
            memoViewHolder.memoEditor.Background = null;
            memoViewHolder.memoEditor.Focusable = false;
            memoViewHolder.memoEditor.FocusableInTouchMode = false;
            memoViewHolder.memoEditor.SetSingleLine(true);

            memoViewHolder.memoEditor.SetPadding(Dip2px(_context, 10), 0, Dip2px(_context, 10), 0);
            SetViewMargins(memoViewHolder.memoEditor, Dip2px(_context, 10), Dip2px(_context, 30), Dip2px(_context, 10), Dip2px(_context, 30));
            SetViewMargins(memoViewHolder.memoButton, Dip2px(_context, 45), 0, Dip2px(_context, 45), Dip2px(_context, 30));
            memoViewHolder.memoButton.SetBackgroundResource(Resource.Drawable.ScheduleButtonPrimaryBackground);
        }

        /// <summary>
        /// State 2 makes the editor focusable and gives it focus, then lays it out multi-line at
        /// 135 dp with a rounded background and the inputting button.
        /// </summary>
        private void RefreshLayout_InputtingState()
        {
            memoViewHolder.memoEditor.Focusable = true;
            memoViewHolder.memoEditor.FocusableInTouchMode = true;
            memoViewHolder.memoEditor.RequestFocus();
            memoViewHolder.memoEditor.SetSingleLine(false);

            memoViewHolder.memoEditor.SetHeight(Dip2px(_context, 135));
            SetViewMargins(memoViewHolder.memoEditor, Dip2px(_context, 10), Dip2px(_context, 20), Dip2px(_context, 10), Dip2px(_context, 10));
            SetViewMargins(memoViewHolder.memoButton, Dip2px(_context, 45), 0, Dip2px(_context, 45), Dip2px(_context, 20));

            memoViewHolder.memoEditor.Hint = "全角500文字以内で入力してください";
            memoViewHolder.memoEditor.SetSelection(memoViewHolder.memoEditor.Text.Length);
            memoViewHolder.memoEditor.TextSize = 14;
            memoViewHolder.memoEditor.Gravity = GravityFlags.Left;
            memoViewHolder.memoEditor.SetBackgroundResource(Resource.Drawable.RoundedCornerEditText);
            memoViewHolder.memoButton.SetBackgroundResource(Resource.Drawable.ScheduleButtonInputtingBackground);

            memoViewHolder.memoButtonStatesFlag = 2;
        }

        /// <summary>
        /// Sets the state 3 button and flag without touching focus, text size, gravity or the
        /// editor background, unlike RefreshLayout_SaveState_MemoNotNull.
        /// </summary>
        private void RefreshLayout_SaveState_MemoNull()
        {
            memoViewHolder.memoButton.SetBackgroundResource(Resource.Drawable.ScheduleButtonSaveBackground);
            memoViewHolder.memoButtonStatesFlag = 3;

            memoViewHolder.memoEditor.Hint = "";
            memoViewHolder.memoEditor.SetSelection(memoViewHolder.memoEditor.Text.Length);
            memoViewHolder.memoEditor.SetSingleLine(false);

            memoViewHolder.memoEditor.SetHeight(Dip2px(_context, 135));
            SetViewMargins(memoViewHolder.memoEditor, Dip2px(_context, 10), Dip2px(_context, 20), Dip2px(_context, 10), Dip2px(_context, 10));
            SetViewMargins(memoViewHolder.memoButton, Dip2px(_context, 45), 0, Dip2px(_context, 45), Dip2px(_context, 20));
        }

        /// <summary>
        /// State 3 uses the typing layout with the save button. AfterTextChanged, a press on the
        /// list and MemoButtonStatesManage case 4 all lead here.
        /// </summary>
        private void RefreshLayout_SaveState_MemoNotNull()
        {
            memoViewHolder.memoEditor.Focusable = true;
            memoViewHolder.memoEditor.FocusableInTouchMode = true;
            memoViewHolder.memoEditor.RequestFocus();
            memoViewHolder.memoEditor.SetSingleLine(false);

            memoViewHolder.memoEditor.SetHeight(Dip2px(_context, 135));
            SetViewMargins(memoViewHolder.memoEditor, Dip2px(_context, 10), Dip2px(_context, 20), Dip2px(_context, 10), Dip2px(_context, 10));
            SetViewMargins(memoViewHolder.memoButton, Dip2px(_context, 45), 0, Dip2px(_context, 45), Dip2px(_context, 20));
            memoViewHolder.memoEditor.SetSelection(memoViewHolder.memoEditor.Text.Length);
            memoViewHolder.memoEditor.Hint = "";
            memoViewHolder.memoEditor.TextSize = 14;
            memoViewHolder.memoEditor.Gravity = GravityFlags.Left;
            memoViewHolder.memoEditor.SetBackgroundResource(Resource.Drawable.RoundedCornerEditText);
            memoViewHolder.memoButton.SetBackgroundResource(Resource.Drawable.ScheduleButtonSaveBackground);
            memoViewHolder.memoButtonStatesFlag = 3;
        }

        /// <summary>
        /// State 4 shows a saved memo read-only in a 135 dp multi-line field with no background, a
        /// text colour from resources and the edit button. The next button click goes to the save
        /// layout through case 4.
        /// </summary>
        private void RefreshLayout_EditState()
        {
            memoViewHolder.memoEditor.Focusable = false;
            memoViewHolder.memoEditor.FocusableInTouchMode = false;
            memoViewHolder.memoEditor.SetSingleLine(false);

            memoViewHolder.memoEditor.SetHeight(Dip2px(_context, 135));
            SetViewMargins(memoViewHolder.memoEditor, Dip2px(_context, 10), Dip2px(_context, 20), Dip2px(_context, 10), Dip2px(_context, 10));
            SetViewMargins(memoViewHolder.memoButton, Dip2px(_context, 45), 0, Dip2px(_context, 45), Dip2px(_context, 30));

            memoViewHolder.memoEditor.SetTextColor(_context.Resources.GetColor(Resource.Color.LGDailyDetailScheduleAdapterClassTextColor));

            memoViewHolder.memoEditor.Background = null;
            memoViewHolder.memoEditor.SetSelection(memoViewHolder.memoEditor.Text.Length);
            memoViewHolder.memoEditor.Hint = "";
            memoViewHolder.memoEditor.TextSize = 16;
            memoViewHolder.memoEditor.Gravity = GravityFlags.Left;
            memoViewHolder.memoEditor.Background = null;
            memoViewHolder.memoButton.SetBackgroundResource(Resource.Drawable.ScheduleButtonEditBackground);
            memoViewHolder.memoButtonStatesFlag = 4;
        }
        #endregion

        #region MemoViewHolder
        /// <summary>
        /// Derives from Java.Lang.Object so it can be attached to a view with SetTag.
        /// memoButtonStatesFlag starts at 0 until a RefreshLayout method sets a value from 1 to 4.
        /// </summary>
        class MemoViewHolder : Java.Lang.Object
        {
            public EditText memoEditor;
            public ImageButton memoButton;
            public int memoButtonStatesFlag;
            /// <summary>
            /// Replaced on every rebind; this is the entry that the button's save action writes to.
            /// </summary>
            public LGDailyScheduleContent _schedule;

            public MemoViewHolder(View view, LGDailyScheduleContent schedule)
            {
                memoEditor = (EditText)view.FindViewById(Resource.Id.scheduleMemoEditor);
                memoButton = (ImageButton)view.FindViewById(Resource.Id.scheduleMemoButton);
                _schedule = schedule;
            }
        }
        #endregion
    }
}
