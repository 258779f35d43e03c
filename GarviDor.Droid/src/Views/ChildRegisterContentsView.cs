/*
 * Runs the child registration form: it binds the gender radio buttons to the view model, collects
 * a birthday through a date picker, and lets the user pick an icon colour and an icon image. Both
 * icon radio groups report to OnCheckedChanged, which stores numeric choices on the view model and
 * then redraws the colour swatches (ChangeChildColorSelecter) and retints the image buttons
 * (ChangeChildIconColor). Settings flags decide whether the gender-unknown option and the icon
 * section appear, and which colour enum maps numbers to colour codes. Touch handling hides the
 * soft keyboard when a tap lands outside the focused EditText. The page closes itself when a
 * FetusChildRegisterMessages is published, which the finish screen does on Back.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using GarviDor.Droid.Utils;
using GarviDor.Core.Enums;
using GarviDor.Core.Utils;
using GarviDor.Core.ViewModels;
using System;
using System.Timers;
using Android.Text;
using Android.Runtime;
using GarviDor.Core.ViewModels.Messages;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Plugin.Messenger;
using Android.Graphics.Drawables;
using Android.Graphics;

namespace GarviDor.Droid.Views
{
    [Activity(
     Label = "お子さま登録",
     Name = "garvidor.droid.views.ChildRegisterContentsView",
     WindowSoftInputMode = SoftInput.AdjustNothing,
     ScreenOrientation = ScreenOrientation.Portrait)]
    public class ChildRegisterContentsView : MvxActionBarWithKeyBoradToolBarActivity, RadioGroup.IOnCheckedChangeListener, Android.Views.View.IOnTouchListener
    {
        #region init

        private DatePickerDialog _birthdayPickerDialog;
        private MvxSubscriptionToken _closeViewToken;
        private RadioGroup _childRegisterIconColorRadioGroup;
        private RadioGroup _childRegisterIconImageRadioGroup;
        /// <summary>
        /// Screen density used to turn dp sizes into pixels for the drawn colour swatches, e.g. 54
        /// dp at density 3 gives 162 px.
        /// </summary>
        private float density;
        private IMvxMessenger _messenger;

        protected IMvxMessenger Messenger
        {
            get
            {
                // The messenger is resolved on first use and cached, so OnCreate and OnDestroy
                // reach the same instance.
                _messenger = _messenger ?? Mvx.Resolve<IMvxMessenger>();
                return _messenger;
            }
        }

        public ChildRegisterContentsViewModel ChildRegisterContentsViewModel
        {
            get { return ViewModel as ChildRegisterContentsViewModel; }
        }
        #endregion

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.ChildRegisterContentsView);

            // 画面の密度を取得
            density = GarviDor.Droid.Utils.MetricsUtil.GetDensity(this);

            SupportActionBar.NavigationMode = Android.Support.V7.App.ActionBar.NavigationModeStandard;
            SupportActionBar.Elevation = 0;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);


            RadioButton isMaleSelected = FindViewById<RadioButton>(Resource.Id.childRegisterGenderBoyRadioButton);
            RadioButton isFemaleSelected = FindViewById<RadioButton>(Resource.Id.childRegisterGenderGirlRadioButton);
            RadioButton isUnKnowSelected = FindViewById<RadioButton>(Resource.Id.childRegisterGenderUnknownRadioButton);
            _childRegisterIconColorRadioGroup = FindViewById<RadioGroup>(Resource.Id.childRegisterIconColorRadioGroup);
            _childRegisterIconImageRadioGroup = FindViewById<RadioGroup>(Resource.Id.childRegisterIconImageRadioGroup);
            LinearLayout imageView = FindViewById<LinearLayout>(Resource.Id.child_linearLayout);

            // The listeners are attached before the first buttons are checked below, so that
            // initial check already runs OnCheckedChanged and draws the swatches and tints for the
            // default choice.
            _childRegisterIconColorRadioGroup.SetOnCheckedChangeListener(this);
            _childRegisterIconImageRadioGroup.SetOnCheckedChangeListener(this);

            // The first image and first colour are preselected; the casts assume each group holds
            // only RadioButtons.
            var radioButton = (RadioButton)_childRegisterIconImageRadioGroup.GetChildAt(0);
            radioButton.Checked = true;

            var colorRadioButton = (RadioButton)_childRegisterIconColorRadioGroup.GetChildAt(0);
            colorRadioButton.Checked = true;

            scrollView = FindViewById<ScrollView>(Resource.Id.childRegisterScrollView);
            // Letting the scroll view take focus before its children, and in touch mode, allows
            // OnTouch to pull focus away from a text field.
            scrollView.DescendantFocusability = Android.Views.DescendantFocusability.BeforeDescendants;
            scrollView.Focusable = true;
            scrollView.FocusableInTouchMode = true;
            scrollView.SetOnTouchListener(this);

            //コマンドバインド
            var set = this.CreateBindingSet<ChildRegisterContentsView, ChildRegisterContentsViewModel>();
            // Two-way Checked bindings let the view model track the gender selection without
            // code-behind.
            set.Bind(isMaleSelected).For(btn => btn.Checked).To(vm => vm.IsMaleSelected);
            set.Bind(isFemaleSelected).For(btn => btn.Checked).To(vm => vm.IsFemaleSelected);
            set.Bind(isUnKnowSelected).For(btn => btn.Checked).To(vm => vm.IsUnKnowSelected);
            set.Apply();

            // When the unknown gender option is not allowed, its button, the three radio back
            // views and the gender description are all hidden.
            if (!SettingsManager.Settings.ChildProfileInputGenderUnknownAllowed)
            {
                var genderUnknown = FindViewById(Resource.Id.childRegisterGenderUnknownRadioButton);
                genderUnknown.Visibility = ViewStates.Gone;
                var unknown = FindViewById(Resource.Id.ChildRegisterSexRadioBackViewIsMaleSelected);
                unknown.Visibility = ViewStates.Gone;
                var unknown2 = FindViewById(Resource.Id.ChildRegisterSexRadioBackViewIsFemaleSelected);
                unknown2.Visibility = ViewStates.Gone;
                var unknown3 = FindViewById(Resource.Id.ChildRegisterSexRadioBackViewIsUnknownSelected);
                unknown3.Visibility = ViewStates.Gone;
                var unknown4 = FindViewById(Resource.Id.childRegisterGenderDescriptionTextView);
                unknown4.Visibility = ViewStates.Gone;
            }

            // The icon section is only made visible here; when the flag is off it keeps the
            // layout's own visibility and OnCheckedChanged does nothing.
            if (SettingsManager.Settings.ChildIconAndColorChooseEnabled)
            {
                imageView.Visibility = ViewStates.Visible;
            }

            // テキスト・生年月日設定
            TextView birthday = FindViewById<TextView>(Resource.Id.childRegisterInputViewBirthdayTextView);
            // Android's date picker counts months from zero, so the current month is shifted down
            // by one to open on today.
            _birthdayPickerDialog = new DatePickerDialog(this, DatePickerDialog.ThemeHoloLight, OnDateSet, DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day);
            birthday.Click += (sender, e) =>
            {
                _birthdayPickerDialog.Show();
            };


            // Subscribing only while the token is null avoids a second subscription; keeping the
            // token in a field keeps the MvvmCross subscription alive until OnDestroy.
            _closeViewToken = _closeViewToken ?? Messenger.SubscribeOnMainThread<FetusChildRegisterMessages>(ClosePage);

            InitKeyboardToolBar();
        }

        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            // Only a touch-down checks whether to hide the keyboard; the event is still passed to
            // the base dispatcher so the touched view gets it.
            if (ev.Action == MotionEventActions.Down) //把操作放在用户点击的时候
            {
                View v = CurrentFocus; //得到当前页面的聚焦
                if (isShouldHideInput(v, ev)) //判断用户点击的是否是输入框以外的区域
                {
                    InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
                    if (imm != null)//收起键盘
                    {
                        imm.HideSoftInputFromWindow(v.WindowToken, 0);
                    }
                }
                return base.DispatchTouchEvent(ev);
            }
            else //必不可少，否则所有的组件都不会有TouchEvent了  
            {
                // Other actions go to the window first and fall back to the activity's own
                // OnTouchEvent, so views keep receiving move and up events.
                if (Window.SuperDispatchTouchEvent(ev))
                {
                    return true;
                }
                return OnTouchEvent(ev);
            }

        }

        /// <summary>
        /// Returns true only when the focused view is an EditText and the touch lies outside its
        /// on-screen rectangle; any other focus returns false.
        /// </summary>
        public bool isShouldHideInput(View v, MotionEvent ev)
        {
            if (v != null && (v is EditText))
            {
                // The bounds use strict comparisons, so the edge counts as outside: an EditText at
                // left 100 and width 200 has right 300, and a tap at x = 300 hides the keyboard.
                int[] l = { 0, 0 };
                v.GetLocationInWindow(l);
                int left = l[0], top = l[1], bottom = top + v.Height, right = left + v.Width;
                if (ev.GetX() > left && ev.GetX() < right && ev.GetY() > top && ev.GetY() < bottom)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        #region event

        /// <summary>
        /// 日にち選択時の処理
        /// </summary>
        public void OnDateSet(object sender, Android.App.DatePickerDialog.DateSetEventArgs e)
        {
            // The raw date and a zero-padded year-month-day text with Japanese unit markers are
            // stored separately on the view model.
            ChildRegisterContentsViewModel.ChildBirthDate = e.Date;
            ChildRegisterContentsViewModel.Birthday = e.Date.ToString("yyyy年MM月dd日");
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                //バックボタン
                case Android.Resource.Id.Home:
                    this.Finish();
                    return true;
                // The pattern guard compares the menu id at run time instead of needing a constant
                // case label.
                case var id when id == Resource.Id.MainMenu:
                    ShowMenuView();
                    return true;
                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        /// <summary>
        /// メニューバーを表示する
        /// </summary>
        /// <param name="menu"></param>
        /// <returns></returns>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.MainMenu, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// 画面起動時
        /// </summary>
        protected override void OnStart()
        {
            // 画面をトップにスクロール
            scrollView.ScrollTo(0, 0);

            base.OnStart();

            // GA
            GAManager.SendStartScreen(this);
        }

        /// <summary>
        /// 画面終了時
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();

            // GA
            GAManager.SendFinishScreen(this);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // The token exists only if OnCreate subscribed; unsubscribing stops a later message
            // from finishing a destroyed activity.
            if (_closeViewToken != null)
            {
                Messenger.Unsubscribe<FetusChildRegisterMessages>(_closeViewToken);
            }
        }

        #endregion

        /// <summary>
        /// Invoked on the main thread when any FetusChildRegisterMessages is published, such as the
        /// finish screen's Back press.
        /// </summary>
        private void ClosePage(FetusChildRegisterMessages message)
        {
            this.Finish();
        }

        /// <summary>
        /// Serves both radio groups: checkedId tells a colour button from an image button, and the
        /// tint is recomputed after either change.
        /// </summary>
        public void OnCheckedChanged(RadioGroup group, int checkedId)
        {
            if (SettingsManager.Settings.ChildIconAndColorChooseEnabled)
            {
                int color = 0;
                int transColor = 0;
                // The two branches number green and red differently: with this flag green is 3 and
                // red is 2, otherwise green is 2 and red is 3, matching the enum chosen below.
                if (SettingsManager.Settings.BabyIconAndColorChooseEnabled)
                {
                    // A colour choice also redraws the swatches so the selection ring moves to the
                    // newly checked circle.
                    if (checkedId == Resource.Id.childRegisterColorRadioYellowButton)
                    {
                        ChildRegisterContentsViewModel.ChildIconColor = 1;
                        ChangeChildColorSelecter();
                    }
                    else if (checkedId == Resource.Id.childRegisterColorRadioGreenButton)
                    {
                        ChildRegisterContentsViewModel.ChildIconColor = 3;
                        ChangeChildColorSelecter();
                    }
                    else if (checkedId == Resource.Id.childRegisterColorRadioRedButton)
                    {
                        ChildRegisterContentsViewModel.ChildIconColor = 2;
                        ChangeChildColorSelecter();
                    }
                    else if (checkedId == Resource.Id.childRegisterColorRadioBlueButton)
                    {
                        ChildRegisterContentsViewModel.ChildIconColor = 4;
                        ChangeChildColorSelecter();
                    }
                    else if (checkedId == Resource.Id.childRegisterImage01RadioRedButton)
                    {
                        // An image choice only stores the style; the tint pass below still runs
                        // with the current ChildIconColor.
                        ChildRegisterContentsViewModel.ChildIconImageStyle = 1;
                    }
                    else if (checkedId == Resource.Id.childRegisterImage02RadioRedButton)
                    {
                        ChildRegisterContentsViewModel.ChildIconImageStyle = 2;
                    }
                    else if (checkedId == Resource.Id.childRegisterImage03RadioRedButton)
                    {
                        ChildRegisterContentsViewModel.ChildIconImageStyle = 3;
                    }
                    else if (checkedId == Resource.Id.childRegisterImage04RadioRedButton)
                    {
                        ChildRegisterContentsViewModel.ChildIconImageStyle = 4;
                    }
                    else if (checkedId == Resource.Id.childRegisterImage05RadioRedButton)
                    {
                        ChildRegisterContentsViewModel.ChildIconImageStyle = 5;
                    }
                }
                else
                {
                    if (checkedId == Resource.Id.childRegisterColorRadioYellowButton)
                    {
                        ChildRegisterContentsViewModel.ChildIconColor = 1;
                        ChangeChildColorSelecter();
                    }
                    else if (checkedId == Resource.Id.childRegisterColorRadioGreenButton)
                    {
                        ChildRegisterContentsViewModel.ChildIconColor = 2;
                        ChangeChildColorSelecter();
                    }
                    else if (checkedId == Resource.Id.childRegisterColorRadioRedButton)
                    {
                        ChildRegisterContentsViewModel.ChildIconColor = 3;
                        ChangeChildColorSelecter();
                    }
                    else if (checkedId == Resource.Id.childRegisterColorRadioBlueButton)
                    {
                        ChildRegisterContentsViewModel.ChildIconColor = 4;
                        ChangeChildColorSelecter();
                    }
                    else if (checkedId == Resource.Id.childRegisterImage01RadioRedButton)
                    {
                        ChildRegisterContentsViewModel.ChildIconImageStyle = 1;
                    }
                    else if (checkedId == Resource.Id.childRegisterImage02RadioRedButton)
                    {
                        ChildRegisterContentsViewModel.ChildIconImageStyle = 2;
                    }
                    else if (checkedId == Resource.Id.childRegisterImage03RadioRedButton)
                    {
                        ChildRegisterContentsViewModel.ChildIconImageStyle = 3;
                    }
                    else if (checkedId == Resource.Id.childRegisterImage04RadioRedButton)
                    {
                        ChildRegisterContentsViewModel.ChildIconImageStyle = 4;
                    }
                    else if (checkedId == Resource.Id.childRegisterImage05RadioRedButton)
                    {
                        ChildRegisterContentsViewModel.ChildIconImageStyle = 5;
                    }
                }


                // The stored colour number is cast to the same enum family used when it was set,
                // and its display description supplies the hex colour text.
                string fetusIconColorCode = "";

                if (SettingsManager.Settings.BabyIconAndColorChooseEnabled)
                {
                    fetusIconColorCode = EnumUtil<FetusIconColorType>.DisplayDescription((FetusIconColorType)ChildRegisterContentsViewModel.ChildIconColor);
                }
                else
                {
                    fetusIconColorCode = EnumUtil<ChildIconColorType>.DisplayDescription((ChildIconColorType)ChildRegisterContentsViewModel.ChildIconColor);
                }
                // The opaque colour is the code behind "#", and the translucent one adds alpha
                // 0x80 in front, which parses only when the code has six hex digits.
                color = Android.Graphics.Color.ParseColor("#" + fetusIconColorCode);
                transColor = Android.Graphics.Color.ParseColor("#80" + fetusIconColorCode);

                // The checked image gets the opaque colour and all other images the translucent
                // one.
                ChangeChildIconColor(color, transColor);
            }
        }

        /// <summary>
        /// Rebuilds every image button's top icon with a tint, so unchecked images look faded next
        /// to the selected one.
        /// </summary>
        public void ChangeChildIconColor(int color, int transColor)
        {
            for (int i = 0; i < _childRegisterIconImageRadioGroup.ChildCount; i++)
            {
                RadioButton child = (RadioButton)_childRegisterIconImageRadioGroup.GetChildAt(i);
                var drawables = child.GetCompoundDrawables();
                var targetColor = child.Checked ? color : transColor;
                // One empty state set matches every view state, so the button shows a single
                // colour whether pressed or not.
                var colors = new Android.Content.Res.ColorStateList(new int[][] { new int[] { } }, new int[] { targetColor });
                // Index 1 of the compound drawables is the top drawable; only that slot is kept,
                // tinted, and the left, right and bottom slots are cleared.
                child.SetCompoundDrawablesWithIntrinsicBounds(null, GarviDor.Droid.Utils.MetricsUtil.TintDrawable(drawables[1], colors), null, null);
            }
        }

        /// <summary>
        /// Redraws each colour button as a filled circle and sets its label from the colour enum,
        /// so the button at position i shows enum member ImgColor_{i+1}.
        /// </summary>
        public void ChangeChildColorSelecter()
        {
            for (int i = 0; i < _childRegisterIconColorRadioGroup.ChildCount; i++)
            {
                RadioButton child = (RadioButton)_childRegisterIconColorRadioGroup.GetChildAt(i);
                string fetusIconColorCode = "";
                string fetusIconColorName = "";
                // Button position picks the enum name: the first button maps to ImgColor_1, the
                // fourth to ImgColor_4.
                string colorEnum = String.Format("ImgColor_{0}", i + 1);

                if (SettingsManager.Settings.BabyIconAndColorChooseEnabled)
                {
                    // Parsing ignores case and throws if no member has that name, so the group
                    // must not hold more buttons than the enum has ImgColor members.
                    var fetusRowEnum = (FetusIconColorType)Enum.Parse(typeof(FetusIconColorType), colorEnum, true);
                    fetusIconColorCode = EnumUtil<FetusIconColorType>.DisplayDescription(fetusRowEnum);
                    fetusIconColorName = EnumUtil<FetusIconColorType>.DisplayName(fetusRowEnum);
                }
                else
                {
                    var childRowEnum = (ChildIconColorType)Enum.Parse(typeof(ChildIconColorType), colorEnum, true);
                    fetusIconColorCode = EnumUtil<ChildIconColorType>.DisplayDescription(childRowEnum);
                    fetusIconColorName = EnumUtil<ChildIconColorType>.DisplayName(childRowEnum);
                }

                var color = Android.Graphics.Color.ParseColor("#" + fetusIconColorCode);
                var shape = new GradientDrawable();
                shape.SetShape(ShapeType.Oval);
                shape.SetUseLevel(false);
                shape.SetColor(color);
                // The swatch is a 54 dp circle, and only the checked one gets a 5 dp ring in the
                // selector colour resource.
                shape.SetSize((int)(54 * density), (int)(54 * density));
                if (child.Checked)
                {
                    shape.SetStroke((int)(5 * density), Resources.GetColor(Resource.Color.ChildRegisterContentsViewClassChangeChildColorSelecter));
                }

                // The shape replaces the top compound drawable and the enum's display name becomes
                // the button text.
                child.SetCompoundDrawablesWithIntrinsicBounds(null, shape, null, null);
                child.Text = fetusIconColorName;
            }
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            // Touching the scroll view takes focus off any text field; returning false lets the
            // scroll view still scroll.
            v.RequestFocusFromTouch();
            return false;
        }
    }
}
