/*
 * Drives the child-registration form. Gender radio buttons and a loading dialog are bound to
 * NewAccountChildRegisterViewModel, and a date picker writes the birth date back. When settings
 * enable it, two radio groups choose an icon colour and an icon image. The activity listens to
 * both groups itself: each selection stores a number in the view model, redraws the colour
 * swatches through ChangeChildColorSelecter and tints every image option through
 * ChangeChildIconColor. Colour numbers map to hex strings through one of two enum tables, chosen
 * by a second settings flag. A messenger subscription made in OnCreate closes the page and is
 * removed in OnDestroy.
 */
using System;
using Android.App;
using Android.Widget;
using Android.OS;
using GarviDor.Core.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Plugin.Messenger;
using GarviDor.Core.ViewModels.Messages;
using GarviDor.Droid.Utils;
using GarviDor.Core.Utils;
using Android.Views;
using Android.Views.InputMethods;
using Android.Content;
using Android.Graphics;
using Android.Content.Res;
using Android.Graphics.Drawables;
using GarviDor.Core.Enums;

namespace GarviDor.Droid.Views
{
    [Activity(Label = "お子さまの登録", Name = "garvidor.droid.views.NewAccountChildRegisterView", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustPan)]
    public class NewAccountChildRegisterView : MvxActionBarWithKeyBoradToolBarActivity, RadioGroup.IOnCheckedChangeListener
    {
        //Picker
        private DatePickerDialog _birthdayPickerDialog;
        /// <summary>
        /// Holds the FetusChildRegisterMessages subscription so OnDestroy can unsubscribe it; null
        /// until OnCreate subscribes.
        /// </summary>
        private MvxSubscriptionToken _closeViewToken;
       
        private RadioGroup _childRegisterIconColorRadioGroup;
        private RadioGroup _childRegisterIconImageRadioGroup;
        private Button _childListCount;
        private Button _openIDView;
        //Loading
        protected CustomProgressDialog ProgressDialog;
        /// <summary>
        /// Display density from MetricsUtil, read in OnCreate and used to scale the colour swatches
        /// in ChangeChildColorSelecter.
        /// </summary>
        private float density;

        private IMvxMessenger _messenger;
        protected IMvxMessenger Messenger
        {
            get
            {
                // Resolved on first use and cached in the field, so OnCreate and OnDestroy use the
                // same messenger reference.
                _messenger = _messenger ?? MvvmCross.Mvx.Resolve<IMvxMessenger>();
                return _messenger;
            }
        }
        /// <summary>
        /// Null when the attached view model is of another type; every handler below reads it
        /// without a check.
        /// </summary>
        public NewAccountChildRegisterViewModel NewAccountChildRegisterViewModel => ViewModel as NewAccountChildRegisterViewModel;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.NewAccountChildRegisterView);
            density = MetricsUtil.GetDensity(this);
            //Gender
            var childRegisterGenderBoyRadioButton = FindViewById<RadioButton>(Resource.Id.childRegisterGenderBoyRadioButton);
            var childRegisterGenderGirlRadioButton = FindViewById<RadioButton>(Resource.Id.childRegisterGenderGirlRadioButton);
            var childRegisterGenderUnknownRadioButton = FindViewById<RadioButton>(Resource.Id.childRegisterGenderUnknownRadioButton);
            var GenderLinear = FindViewById<View>(Resource.Id.GenderLinear);
            //Icon
            _childRegisterIconColorRadioGroup = FindViewById<RadioGroup>(Resource.Id.childRegisterIconColorRadioGroup);
            _childRegisterIconImageRadioGroup = FindViewById<RadioGroup>(Resource.Id.childRegisterIconImageRadioGroup);
            //Linear Layout
            LinearLayout child_lineaLayout = FindViewById<LinearLayout>(Resource.Id.child_linearLayout);

            // Both groups report to this activity's OnCheckedChanged. They are registered before
            // the initial selections further down, so checking a button there already runs that
            // handler.
            _childRegisterIconColorRadioGroup.SetOnCheckedChangeListener(this);
            _childRegisterIconImageRadioGroup.SetOnCheckedChangeListener(this);
            //Scrollview
            scrollView = FindViewById<ScrollView>(Resource.Id.childRegisterScrollView);
            // Created with an empty message; its Visible is bound to IsConnecting, so the view
            // model shows and hides it.
            ProgressDialog = new CustomProgressDialog(this, "", true, false);
            var set = this.CreateBindingSet<NewAccountChildRegisterView, NewAccountChildRegisterViewModel>();
            set.Bind(childRegisterGenderBoyRadioButton).For(btn => btn.Checked).To(vm => vm.IsMaleSelected);
            set.Bind(childRegisterGenderGirlRadioButton).For(btn => btn.Checked).To(vm => vm.IsFemaleSelected);
            set.Bind(childRegisterGenderUnknownRadioButton).For(btn => btn.Checked).To(vm => vm.IsUnKnowSelected);
            set.Bind(ProgressDialog).For(x => x.Visible).To(vm => vm.IsConnecting);
            set.Apply();

            _childListCount = FindViewById<Button>(Resource.Id.ChildListCount);
            // When the view model's list already holds 9 entries, the button for registering
            // another child is hidden.
            if (NewAccountChildRegisterViewModel._childList.Count == 9)
            {
                _childListCount.Visibility = ViewStates.Gone;
            }
            //子供情報の登録
            _childListCount.Click += (a, b) =>
            {
                GAManager.SendEvent("お子さまの登録", "タップ", "お子さまを続けて登録");
            };
            //登録完了ボタン
            _openIDView = FindViewById<Button>(Resource.Id.OpenIDView);
            _openIDView.Click += (a, b) =>
            {
                GAManager.SendEvent("お子さまの登録", "タップ", "登録完了");
            };
            //Setting Gender
            if (!SettingsManager.Settings.ChildProfileInputGenderUnknownAllowed)
            {
                // Without the unknown-gender option, its button, the GenderLinear container and
                // the description are hidden, and the girl button gets a background meant for a
                // two-button row.
                View childRegisterGenderUnknownRadioButtonView = FindViewById(Resource.Id.childRegisterGenderUnknownRadioButton);
                childRegisterGenderGirlRadioButton.SetBackgroundResource(Resource.Drawable.GenderBoyButtonBackground_TwoButton);
                GenderLinear.Visibility = ViewStates.Gone;
                childRegisterGenderUnknownRadioButtonView.Visibility = ViewStates.Gone;
                FindViewById(Resource.Id.childRegisterGenderDescriptionTextView).Visibility = ViewStates.Gone;
            }
            //Setting Child Icon And Color 
            if (SettingsManager.Settings.ChildIconAndColorChooseEnabled)
            {
                // A stored colour or style (nonzero, since default int is 0) restores its radio
                // button. Otherwise the first option is checked, which runs OnCheckedChanged for
                // that button.
                child_lineaLayout.Visibility = ViewStates.Visible;
                //ColorRadio選択
                if (NewAccountChildRegisterViewModel.ChildIconColor != default)
                {
                    this.initBackViewIconColorButton(NewAccountChildRegisterViewModel.ChildIconColor);
                }
                else
                {
                    (_childRegisterIconColorRadioGroup.GetChildAt(0) as RadioButton).Checked = true;
                }
                //ImageRadio選択
                if (NewAccountChildRegisterViewModel.ChildIconImageStyle != default)
                {
                    // initBackViewIconTypeButton sends any value other than 1 to 4 to the fifth
                    // option.
                    this.initBackViewIconTypeButton(NewAccountChildRegisterViewModel.ChildIconImageStyle);
                }
                else
                {
                    (_childRegisterIconImageRadioGroup.GetChildAt(0) as RadioButton).Checked = true;
                }
            }
            var birthdayTextView = FindViewById<TextView>(Resource.Id.childRegisterInputViewBirthdayTextView);
            //Picker
            _birthdayPickerDialog = new DatePickerDialog(this, DatePickerDialog.ThemeHoloLight, OnDateSet, DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day);
            birthdayTextView.Click += (sender, e) =>
            {
                _birthdayPickerDialog.Show();
            };

            // Navigation mode 0 is the standard mode, and an elevation of default (0) removes the
            // bar's shadow. The Up button is handled in OnOptionsItemSelected.
            this.SupportActionBar.NavigationMode = 0;
            this.SupportActionBar.Elevation = default;
            this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            // The ?? guard prevents a second subscription when a token already exists.
            _closeViewToken = _closeViewToken ?? Messenger.SubscribeOnMainThread<FetusChildRegisterMessages>(ClosePage);

            InitKeyboardToolBar();
        }
        public void initBackViewIconColorButton(int childIcon)
        {
            // Values 1 to 4 check the colour group's children 0 to 3. Any other value checks
            // nothing but still runs the redraw below.
            if (childIcon == 1)
            {
                (_childRegisterIconColorRadioGroup.GetChildAt(0) as RadioButton).Checked = true;
            }
            else if (childIcon == 2)
            {
                (_childRegisterIconColorRadioGroup.GetChildAt(1) as RadioButton).Checked = true;
            }
            else if (childIcon == 3)
            {
                (_childRegisterIconColorRadioGroup.GetChildAt(2) as RadioButton).Checked = true;
            }
            else if (childIcon == 4)
            {
                (_childRegisterIconColorRadioGroup.GetChildAt(3) as RadioButton).Checked = true;
            }
            // Redraws the swatches so the checked one gets its outline. The icon tint is then
            // taken from ChildIconColor, which OnCheckedChanged may have overwritten when the
            // button was checked above.
            ChangeChildColorSelecter();
            int color = default;
            int transColor = default;
            // The colour is looked up in the same table that OnCheckedChanged uses for the
            // current app mode.
            var colorHex = SettingsManager.Settings.BabyIconAndColorChooseEnabled
                ? EnumUtil<FetusIconColorType>.DisplayDescription((FetusIconColorType)NewAccountChildRegisterViewModel.ChildIconColor)
                : EnumUtil<ChildIconColorType>.DisplayDescription((ChildIconColorType)NewAccountChildRegisterViewModel.ChildIconColor);
            // The description is used as hex digits after '#'. For example, a value RRGGBB becomes
            // #RRGGBB for the selected icon and #80RRGGBB (alpha 0x80, about half opacity) for the
            // others.
            color = (int)Color.ParseColor($"#{ colorHex }");
            transColor = (int)Color.ParseColor($"#80{ colorHex }");
            ChangeChildIconColor(color, transColor);
        }

        public void initBackViewIconTypeButton(int childIconStyle)
        {
            // Maps 1 to 4 to the image group's children 0 to 3, and every other value, including
            // 5, to child 4. The group therefore needs at least five children.
            if (childIconStyle == 1)
            {
                //神社
                (_childRegisterIconImageRadioGroup.GetChildAt(0) as RadioButton).Checked = true;
            }
            else if (childIconStyle == 2)
            {
                //救急車
                (_childRegisterIconImageRadioGroup.GetChildAt(1) as RadioButton).Checked = true;
            }
            else if (childIconStyle == 3)
            {
                //病院
                (_childRegisterIconImageRadioGroup.GetChildAt(2) as RadioButton).Checked = true;
            }
            else if (childIconStyle == 4)
            {
                //ベッド
                (_childRegisterIconImageRadioGroup.GetChildAt(3) as RadioButton).Checked = true;
            }
            else
            {
                //ハートマーク
                (_childRegisterIconImageRadioGroup.GetChildAt(4) as RadioButton).Checked = true;
            }
        }
        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            // On a touch down, hides the soft keyboard when CommonFunction.IsShouldHideInput
            // decides the touch warrants it, then still passes the event through the base
            // dispatch.
            if (ev.Action == MotionEventActions.Down)
            {
                var v = CurrentFocus;
                if (CommonFunction.IsShouldHideInput(v, ev))
                {
                    InputMethodManager inputMethodManager = (InputMethodManager)GetSystemService(Android.Content.Context.InputMethodService);
                    if (inputMethodManager != null)
                    {
                        inputMethodManager.HideSoftInputFromWindow(v.WindowToken, 0);
                    }
                }
                return base.DispatchTouchEvent(ev);
            }

            // All other actions skip the base activity dispatch and go straight to the window,
            // falling back to OnTouchEvent when no view consumed them.
            if (Window.SuperDispatchTouchEvent(ev))
            {
                return true;
            }
            return OnTouchEvent(ev);

        }

        /// <summary>
        /// Receives the picker's result and stores both the raw date and a display string with
        /// zero-padded month and day.
        /// </summary>
        public void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            NewAccountChildRegisterViewModel.ChildBirthDate = e.Date;
            NewAccountChildRegisterViewModel.Birthday = e.Date.ToString("yyyy年MM月dd日");
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Up in the action bar behaves like Back: the view model's GoBack runs, then the
            // activity finishes.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                NewAccountChildRegisterViewModel.GoBack();
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
        protected override void OnStart()
        {
            //画面切り替え時に現在の画面Viewを利用してる場合取得できない為
            GAManager.SendScreen("お子さまの登録");
            // Scrolls the form back to the top each time the activity starts again, before
            // base.OnStart runs.
            scrollView.ScrollTo(0, 0);
            base.OnStart();
        }
        protected override void OnStop()
        {
            base.OnStop();
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Unsubscribes only when a token exists; the token is set only in OnCreate.
            if (_closeViewToken != default)
            {
                Messenger.Unsubscribe<FetusChildRegisterMessages>(_closeViewToken);
            }
        }
        public override void OnBackPressed()
        {
            NewAccountChildRegisterViewModel.GoBack();
            Finish();
        }

        /// <summary>
        /// Every FetusChildRegisterMessages message closes the page, whatever its content.
        /// </summary>
        private void ClosePage(FetusChildRegisterMessages message)
        {
            Finish();
        }

        public void OnCheckedChanged(RadioGroup group, int checkedId)
        {
            // Called for either radio group, and nothing happens unless icon and colour choice is
            // enabled. The colour numbers differ by mode: green is 3 and red is 2 in the first
            // branch, but green is 2 and red is 3 in the second, so the same button stores
            // different numbers.
            if (SettingsManager.Settings.ChildIconAndColorChooseEnabled)
            {
                int color = default;
                int transColor = default;
                //子プロフィールアイコンカラー＆アイコン種類
                if (SettingsManager.Settings.BabyIconAndColorChooseEnabled)
                {
                    //お腹の赤ちゃんでアイコン・色選択をするアプリの場合
                    if (checkedId == Resource.Id.childRegisterColorRadioYellowButton)
                    {
                        //黄土色
                        NewAccountChildRegisterViewModel.ChildIconColor = 1;
                        ChangeChildColorSelecter();
                    }
                    else if (checkedId == Resource.Id.childRegisterColorRadioGreenButton)
                    {
                        //緑
                        NewAccountChildRegisterViewModel.ChildIconColor = 3;
                        ChangeChildColorSelecter();
                    }
                    else if (checkedId == Resource.Id.childRegisterColorRadioRedButton)
                    {
                        //赤
                        NewAccountChildRegisterViewModel.ChildIconColor = 2;
                        ChangeChildColorSelecter();
                    }
                    else if (checkedId == Resource.Id.childRegisterColorRadioBlueButton)
                    {
                        //青
                        NewAccountChildRegisterViewModel.ChildIconColor = 4;
                        ChangeChildColorSelecter();
                    }
                    else if (checkedId == Resource.Id.childRegisterImage01RadioRedButton)
                    {
                        //神社
                        NewAccountChildRegisterViewModel.ChildIconImageStyle = 1;
                    }
                    else if (checkedId == Resource.Id.childRegisterImage02RadioRedButton)
                    {
                        //救急車
                        NewAccountChildRegisterViewModel.ChildIconImageStyle = 2;
                    }
                    else if (checkedId == Resource.Id.childRegisterImage03RadioRedButton)
                    {
                        //病院
                        NewAccountChildRegisterViewModel.ChildIconImageStyle = 3;
                    }
                    else if (checkedId == Resource.Id.childRegisterImage04RadioRedButton)
                    {
                        //ベッド
                        NewAccountChildRegisterViewModel.ChildIconImageStyle = 4;
                    }
                    else if (checkedId == Resource.Id.childRegisterImage05RadioRedButton)
                    {
                        //ハートマーク
                        NewAccountChildRegisterViewModel.ChildIconImageStyle = 5;
                    }
                }
                else
                {
                    //お子さまの登録のみ対象のアプリの場合
                    if (checkedId == Resource.Id.childRegisterColorRadioYellowButton)
                    {
                        //黄色
                        NewAccountChildRegisterViewModel.ChildIconColor = 1;
                        ChangeChildColorSelecter();
                    }
                    else if (checkedId == Resource.Id.childRegisterColorRadioGreenButton)
                    {
                        //黄緑
                        NewAccountChildRegisterViewModel.ChildIconColor = 2;
                        ChangeChildColorSelecter();
                    }
                    else if (checkedId == Resource.Id.childRegisterColorRadioRedButton)
                    {
                        //赤
                        NewAccountChildRegisterViewModel.ChildIconColor = 3;
                        ChangeChildColorSelecter();
                    }
                    else if (checkedId == Resource.Id.childRegisterColorRadioBlueButton)
                    {
                        //青
                        NewAccountChildRegisterViewModel.ChildIconColor = 4;
                        ChangeChildColorSelecter();
                    }
                    else if (checkedId == Resource.Id.childRegisterImage01RadioRedButton)
                    {
                        //神社
                        NewAccountChildRegisterViewModel.ChildIconImageStyle = 1;
                    }
                    else if (checkedId == Resource.Id.childRegisterImage02RadioRedButton)
                    {
                        //救急車
                        NewAccountChildRegisterViewModel.ChildIconImageStyle = 2;
                    }
                    else if (checkedId == Resource.Id.childRegisterImage03RadioRedButton)
                    {
                        //病院
                        NewAccountChildRegisterViewModel.ChildIconImageStyle = 3;
                    }
                    else if (checkedId == Resource.Id.childRegisterImage04RadioRedButton)
                    {
                        //ベッド
                        NewAccountChildRegisterViewModel.ChildIconImageStyle = 4;
                    }
                    else if (checkedId == Resource.Id.childRegisterImage05RadioRedButton)
                    {
                        //ハートマーク
                        NewAccountChildRegisterViewModel.ChildIconImageStyle = 5;
                    }
                }
                //　↓のイベント内でChildIconColorを変更して取得してるので条件式ではなく。リテラルを定義しView上で得る子プロフィールカラー番号を切り出し
                string colorHex = "";
                // The same flag picks the enum table, so the number stored above is read back as
                // the hex of the button just checked. For an image change, the current colour is
                // reused so the newly checked image turns opaque.
                if (SettingsManager.Settings.BabyIconAndColorChooseEnabled)
                {
                    colorHex = EnumUtil<FetusIconColorType>.DisplayDescription((FetusIconColorType)NewAccountChildRegisterViewModel.ChildIconColor);
                }
                else
                {
                    colorHex = EnumUtil<ChildIconColorType>.DisplayDescription((ChildIconColorType)NewAccountChildRegisterViewModel.ChildIconColor);
                }
                // Color.ParseColor throws on a string it cannot parse, so every description in
                // both tables must be valid hex.
                color = (int)Color.ParseColor($"#{ colorHex }");
                transColor = (int)Color.ParseColor($"#80{ colorHex }");
                this.ChangeChildIconColor(color, transColor);
            }
        }
        public void ChangeChildIconColor(int color, int transColor)
        {
            // The checked image option gets the full colour and the rest get the translucent one.
            // Index 1 of GetCompoundDrawables is the top drawable; it is retinted and set back,
            // while left, right and bottom are cleared to null.
            for (int i = 0; i < _childRegisterIconImageRadioGroup.ChildCount; i++)
            {
                RadioButton _radioButton = (RadioButton)_childRegisterIconImageRadioGroup.GetChildAt(i);
                Drawable[] drawables = _radioButton.GetCompoundDrawables();
                //Childの色・透過色
                var setColor = (_radioButton.Checked) ? color : transColor;
                // A single empty state set matches every state, so the tint does not change with
                // the pressed or checked state.
                ColorStateList _colorStateList = new ColorStateList(new int[][] { new int[0] }, new int[] { setColor });
                _radioButton.SetCompoundDrawablesWithIntrinsicBounds(null, MetricsUtil.TintDrawable(drawables[1], _colorStateList), null, null);
            }
        }

        public void ChangeChildColorSelecter()
        {
            // Child i is looked up by the enum member name ImgColor_{i+1}, ignoring case; for
            // example, the third swatch (i = 2) reads ImgColor_3. Enum.Parse throws if the group
            // has more children than such members.
            for (int i = 0; i < _childRegisterIconColorRadioGroup.ChildCount; i++)
            {
                RadioButton _radioButton = (RadioButton)_childRegisterIconColorRadioGroup.GetChildAt(i);

                string colorHex = "";
                string colorName = "";
                string colorText = $"ImgColor_{ i + 1 }";

                if (SettingsManager.Settings.BabyIconAndColorChooseEnabled)
                {
                    //お腹の赤ちゃんでアイコン・色選択をするアプリの場合
                    var colorType = (FetusIconColorType)System.Enum.Parse(typeof(FetusIconColorType), colorText, true);
                    colorHex = EnumUtil<FetusIconColorType>.DisplayDescription(colorType);
                    colorName = EnumUtil<FetusIconColorType>.DisplayName(colorType);
                }
                else
                {
                    //お子さまの登録のみ対象のアプリの場合
                    var colorType = (ChildIconColorType)System.Enum.Parse(typeof(ChildIconColorType), colorText, true);
                    colorHex = EnumUtil<ChildIconColorType>.DisplayDescription(colorType);
                    colorName = EnumUtil<ChildIconColorType>.DisplayName(colorType);
                }

                Color color = Color.ParseColor($"#{ colorHex }");
                GradientDrawable gd = new GradientDrawable();
                gd.SetShape(ShapeType.Oval);
                gd.SetUseLevel(false);
                gd.SetColor((int)color);
                // Each swatch is a 54 dp circle; at density 2.0 that is 108 px, and the checked
                // one gets a 5 dp (10 px) outline.
                gd.SetSize((int)(54 * density), (int)(54 * density));
                if (_radioButton.Checked)
                {
                    gd.SetStroke((int)(5 * density), Resources.GetColor(Resource.Color.ChildRegisterContentsViewClassChangeChildColorSelecter));
                }
                _radioButton.SetCompoundDrawablesWithIntrinsicBounds(null, gd, null, null);
                // The label under each swatch is the enum's display name, which replaces any text
                // set in the layout.
                _radioButton.Text = colorName;
            }
        }
    }
}
