/*
 * Adds a toolbar above the soft keyboard with previous, next and done buttons, plus focus tracking
 * for the page's text fields. A subclass calls InitKeyboardToolBar after its layout is set. That
 * call collects every EditText under the container view and registers this class as a global
 * layout listener. On each layout pass, OnGlobalLayout compares the visible window frame with the
 * screen height to decide whether the keyboard is open, and it shows, moves or dismisses the popup
 * to match. The previous and next buttons walk changeFocusList, or on web view pages call
 * DoWebFocusChangeMethod, which can run the script from GetFocusUpDownJs. ChangeEditTextPosition
 * scrolls scrollView so the focused field stays above the toolbar.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Webkit;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using GarviDor.Core.Utils;
using GarviDor.Droid.Utils;
using System;
using System.Collections.Generic;

namespace GarviDor.Droid.Views
{
  
    /// <summary>
    /// 更新Toolbar布局添加EditText弹出键盘监听
    /// </summary>
    public abstract class MvxActionBarWithKeyBoradToolBarActivity : MvxActionBarActivity, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// 是否在显示中
        /// </summary>
        public bool mIsSoftKeyBoardShowing = false;
        /// <summary>
        /// 此弹出框载于第一个EditText的正上方
        /// </summary>
        public PopupWindow mSoftKeyboardTopPopupWindow;

        /// <summary>
        /// The view found by Resource.Id.container. Its fields are collected, and the popup is
        /// anchored to it.
        /// </summary>
        public ViewGroup mContainer;


        /// <summary>
        /// 上一项
        /// </summary>
        public TextView keyboardToolViewFoucsUp;
        /// <summary>
        /// 下一项
        /// </summary>
        public TextView keyboardToolViewFoucsDown;
        /// <summary>
        /// 完成
        /// </summary>
        public TextView keyboardToolViewFinish;

        /// <summary>
        /// EditText总数量
        /// </summary>
        public int changeFocusTotalCount;
        /// <summary>
        /// index
        /// </summary>
        public int changeFocusIndex;
        /// <summary>
        /// 是否为webview的页面
        /// </summary>
        public bool isWebViewPage;
        /// <summary>
        /// webview自动滚动的view
        /// </summary>
        public ScrollView scrollView;
        /// <summary>
        /// 弹出框的view
        /// </summary>
        public View popupView;
        /// <summary>
        /// EditText的集合
        /// </summary>
        public List<View> changeFocusList = new List<View>();

        /// <summary>
        /// 自定义委托(带参数)
        /// </summary>
        public delegate void DelegateWithboolParam(bool flag);
        /// <summary>
        /// 自定义委托(不带参数)
        /// </summary>
        public delegate void DelegateWithoutParam();
        /// <summary>
        /// 自定义委托对象（带参数） 
        /// </summary>
        public DelegateWithboolParam DoWebFocusChangeMethod;
        /// <summary>
        /// 键盘状态（默认false）
        /// </summary>
        public bool DoKeyboardOpenMethodFlag = false;
        /// <summary>
        /// 自定义委托对象（不带参数）
        /// </summary>
        public DelegateWithoutParam DoKeyboardOpenMethod;
        /// <summary>
        /// 自定义委托对象（不带参数）
        /// </summary>
        public DelegateWithoutParam DoKeyboardCloseMethod;






        /// <summary>
        /// 键盘工具栏初始化
        /// </summary>
        public void InitKeyboardToolBar()
        {

            // Requires the layout to contain a view with the id container. Without it, no fields
            // are collected, and the popup has no anchor.
            mContainer = FindViewById<ViewGroup>(Resource.Id.container);
            GetAllEditText(mContainer);
            // The count is fixed here. Fields added to the layout later are not part of the
            // navigation.
            changeFocusTotalCount = changeFocusList.Count;
            // Registered on the decor view, so OnGlobalLayout runs whenever the window's layout
            // changes, including when the keyboard opens or closes.
            Window.DecorView.ViewTreeObserver.AddOnGlobalLayoutListener(this);

        }

        /// <summary>
        /// 取所有文本框
        /// </summary>
        /// <param name="viewGroup"></param>
        public void GetAllEditText(ViewGroup viewGroup)
        {
            // Walks the tree depth-first, so changeFocusList holds the fields in layout order, and
            // that order is what the previous and next buttons follow.
            if (viewGroup == null)
                return;
            for (int i = 0; i < viewGroup.ChildCount; i++)
            {
                var v = viewGroup.GetChildAt(i);
                // A ViewGroup is searched recursively. An EditText inside another EditText's
                // subtree is never reached, because EditText is not a ViewGroup.
                if (v is ViewGroup)
                {
                    GetAllEditText((ViewGroup)v);
                }
                else if (v is EditText)
                {
                    //存储EditText
                    changeFocusList.Add(v);
                    // The handler keeps changeFocusIndex in step when a field gains focus by touch
                    // rather than through the toolbar.
                    v.FocusChange += (sender, e) =>
                    {
                        //EditText获取焦点
                        if (v.IsFocused)
                        {
                            //根据改变获取焦点的EditText的Index
                            changeFocusIndex = changeFocusList.FindIndex(o => o == v);
                            // Scrolls the newly focused field above the toolbar if it is hidden.
                            ChangeEditTextPosition();
                        }
                    };
                }
            }

        }

        /// <summary>
        /// 当获得焦点时
        /// </summary>
        public override void OnWindowFocusChanged(bool hasFocus)
        {
            base.OnWindowFocusChanged(hasFocus);
        }

        /// <summary>
        /// 当Window Visible Bounds Changed
        /// </summary>
        public void OnGlobalLayout()
        {

            //获取当前View可视区域
            Rect visibleBounds = new Rect();
            Window.DecorView.GetWindowVisibleDisplayFrame(visibleBounds);
            //获取屏幕高度
            int screenHeight = Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop ? MetricsUtil.GetScreenRealHeightInPixel(this) : MetricsUtil.GetScreenHeightInPixel(this);

            //当前可视区域高度+软键盘高度
            int heightDifference = screenHeight - visibleBounds.Bottom;

            // The previous state is kept so the popup is only closed on an open-to-closed change.
            bool wasOpened = mIsSoftKeyBoardShowing;

            //判断软键盘是否开启,true为开启
            if (System.Math.Abs(heightDifference) > screenHeight / 5)
            {
                // For example, on a 1920 px screen the threshold is 384 px. A visible bottom of
                // 1100 gives a difference of 820, which counts as open.
                mIsSoftKeyBoardShowing = true;

                // x is half the screen width. y is the difference from the bottom of the screen,
                // so with bottom gravity the popup sits on top of the keyboard. In the example
                // above it is 820 px above the bottom edge.
                ShowKeyboardTopPopupWindow(MetricsUtil.GetScreenWidthInPixel(this) / 2, heightDifference);
            }
            else
            {
                if (wasOpened)
                {
                    // Only a transition from open to closed dismisses the popup and fires the
                    // close callback.
                    ClosePopupWindow();
                }
                mIsSoftKeyBoardShowing = false;

            }

        }

        /// <summary>
        /// 显示PopupWidnow
        /// </summary>
        public void ShowKeyboardTopPopupWindow(int x, int y)
        {
            // If the popup is already showing, it is usually just moved. On API 24 exactly, it is
            // dismissed and rebuilt instead.
            if (mSoftKeyboardTopPopupWindow != null && mSoftKeyboardTopPopupWindow.IsShowing)
            {
                //android 7.0以后键盘上方显示的弹出框会自动消失，这里需要判断后进行处理
                if (Build.VERSION.SdkInt == BuildVersionCodes.N)
                {
                    mSoftKeyboardTopPopupWindow.Dismiss();
                    keyboardToolViewFoucsUp = null;
                    keyboardToolViewFoucsDown = null;
                    keyboardToolViewFinish = null;

                }
                else
                {
                    UpdateKeyboardTopPopupWindow(x, y);
                    return;
                }

            }

            //键盘开启处理
            if (DoKeyboardOpenMethod != null && !DoKeyboardOpenMethodFlag)
            {
                // The flag makes the open callback run once per keyboard session. ClosePopupWindow
                // resets it, but only when a close callback is set.
                DoKeyboardOpenMethod();
                DoKeyboardOpenMethodFlag = true;
            }


            // A new popup view and new click handlers are created each time the popup is shown.
            popupView = LayoutInflater.Inflate(Resource.Layout.SoftKeyboardTopToolView, null);
            keyboardToolViewFoucsUp = popupView.FindViewById<TextView>(Resource.Id.keyboardToolViewFoucsUp);
            keyboardToolViewFoucsDown = popupView.FindViewById<TextView>(Resource.Id.keyboardToolViewFoucsDown);
            keyboardToolViewFinish = popupView.FindViewById<TextView>(Resource.Id.keyboardToolViewFinish);
            keyboardToolViewFoucsUp.Click += (sender, e) =>
              {
                  if (!isWebViewPage)//不为webview的页面
                  {
                      // Previous stops at index 0. The new field's focus handler then calls
                      // ChangeEditTextPosition.
                      if (changeFocusIndex > 0)
                      {
                          changeFocusIndex--;
                          changeFocusList[changeFocusIndex].RequestFocus();
                      }
                  }
                  else if (DoWebFocusChangeMethod != null)//为webview的页面
                  {
                      DoWebFocusChangeMethod(true);
                  }
              };
            keyboardToolViewFoucsDown.Click += (sender, e) =>
               {
                   if (!isWebViewPage)//不为webview的页面
                   {
                       // Next stops at the last collected field, index changeFocusTotalCount − 1.
                       if (changeFocusIndex < changeFocusTotalCount - 1)
                       {
                           changeFocusIndex++;
                           changeFocusList[changeFocusIndex].RequestFocus();
                       }
                   }
                   else if (DoWebFocusChangeMethod != null)//为webview的页面
                   {
                       DoWebFocusChangeMethod(false);
                   }

               };

            keyboardToolViewFinish.Click += (sender, e) =>
           {
               var inputMethodManager = this?.GetSystemService(Context.InputMethodService) as InputMethodManager;
               // Toggling with NotAlways hides the open keyboard. The next layout pass then sees
               // the keyboard closed and dismisses the popup.
               inputMethodManager?.ToggleSoftInput(0, HideSoftInputFlags.NotAlways);
           };

            //显示PopupWindow

            mSoftKeyboardTopPopupWindow = new PopupWindow(popupView, ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, true);
            // The popup can be touched but does not take focus, so the focused field keeps
            // receiving key input.
            mSoftKeyboardTopPopupWindow.Touchable = true;//设置可触摸
            mSoftKeyboardTopPopupWindow.OutsideTouchable = false;//外部不可触摸
            mSoftKeyboardTopPopupWindow.Focusable = false;//不抢夺焦点
            //解决弹出PopWindow时，键盘不弹出的问题
            mSoftKeyboardTopPopupWindow.InputMethodMode = InputMethod.Needed;
            // Anchored to the container with bottom gravity, so the y offset counts up from the
            // bottom of the window.
            mSoftKeyboardTopPopupWindow.ShowAtLocation(mContainer, GravityFlags.Bottom, x, y);
            // Makes sure the field that already has focus is not hidden under the new toolbar.
            ChangeEditTextPosition();
        }

        /// <summary>
        /// 更新PopupWidnow
        /// </summary>
        private void UpdateKeyboardTopPopupWindow(int x, int y)
        {
            if (mSoftKeyboardTopPopupWindow != null && mSoftKeyboardTopPopupWindow.IsShowing)
            {
                // Only the position changes; the popup keeps its measured width and height.
                mSoftKeyboardTopPopupWindow.Update(x, y, mSoftKeyboardTopPopupWindow.Width, mSoftKeyboardTopPopupWindow.Height);
                ChangeEditTextPosition();
            }
        }

        /// <summary>
        /// 隐藏PopupWindow
        /// </summary>
        private void ClosePopupWindow()
        {
            if (mSoftKeyboardTopPopupWindow != null && mSoftKeyboardTopPopupWindow.IsShowing)
            {
                mSoftKeyboardTopPopupWindow.Dismiss();
                keyboardToolViewFoucsUp = null;
                keyboardToolViewFoucsDown = null;
                keyboardToolViewFinish = null;
                //键盘关闭处理
                if (DoKeyboardCloseMethod != null)
                {
                    // The open flag is reset only when a close callback exists, so without one the
                    // open callback runs only once.
                    DoKeyboardCloseMethod();
                    DoKeyboardOpenMethodFlag = false;
                }


            }
        }

        /// <summary>
        ///  更改EditText的Postion
        /// </summary>
        public void ChangeEditTextPosition()
        {

            // Runs only for native fields past the first. The first field (index 0) and web view
            // pages never scroll, and scrollView must be set before a later field gains focus.
            if (popupView != null && changeFocusIndex > 0 && !isWebViewPage)
            {
                //获取当前被获取焦点EditText的高度
                var sourceEditTextHeight = changeFocusList[changeFocusIndex].Height;
                //获取弹出框的高度
                int keyboardToolHeight = popupView.Height == 0 ? 100 : popupView.Height;
                // Window coordinates of the first field and of the focused field. The difference
                // between them is the distance between the two fields on screen.
                int[] location1 = new int[2];
                changeFocusList[0].GetLocationInWindow(location1);
                //获取最初状态时该项的坐标
                int top = location1[1];

                int[] location2 = new int[2];
                changeFocusList[changeFocusIndex].GetLocationInWindow(location2);
                //获取现在状态时该项的坐标
                int top2 = location2[1];

                //获取页面可见高度
                Rect visibleBounds = new Rect();
                // The bottom of the visible frame is the top of the keyboard. The field must end
                // at least one toolbar height above it.
                Window.DecorView.GetWindowVisibleDisplayFrame(visibleBounds);
                //可视页面的下方坐标
                int y = visibleBounds.Bottom;
                //滚动高度 
                if (top2 + sourceEditTextHeight > y - keyboardToolHeight)
                {
                    //页面滚动过的情况下会有偏差高度
                    if (changeFocusList[changeFocusIndex].Top == 0)
                    {
                        // For example, with the first field's Top at 200 and window y values of
                        // 300 and 1300, scrollHeight = 200 + 1000 = 1200. With the default toolbar
                        // height of 100, it scrolls to 1300.
                        var scrollHeight = changeFocusList[0].Top + (top2 - top);
                        scrollView.SmoothScrollTo(0, scrollHeight + keyboardToolHeight);
                    }
                    else
                    {
                        // A nonzero Top is used directly, with the toolbar height added so the
                        // field clears the popup.
                        scrollView.SmoothScrollTo(0, changeFocusList[changeFocusIndex].Top + keyboardToolHeight);
                    }

                }

            }
        }
        /// <summary>
        /// 取焦点上下移动的JS
        /// </summary>
        public string GetFocusUpDownJs(bool upFlag)
        {
            // The script fragment moves focusIndex by one, within bounds, and focuses that
            // element.
            string js = "";
            if (upFlag)
                js = "if(focusIndex > 0){focusIndex = focusIndex - 1;focuslist[focusIndex].focus();}";
            else
                js = "if(focusIndex < focuslist.length - 1){focusIndex = focusIndex + 1;focuslist[focusIndex].focus();}";
            // The script needs jQuery on the page and a JavaScript interface named FocusChange. It
            // collects the visible text, textarea and password inputs, reports their count, and
            // sets focusIndex to the active element's position. It then moves focus and reports
            // the new index through InputTouch.
            return "javascript:( function () { window.focuslist = $(\":text:visible,textarea:visible,:password:visible\");" +
                    "window.FocusChange.SetFocusTotalCount(focuslist.length);" +
                    "if($(document.activeElement).is(\":text,textarea,:password\")){ for (var a = 0; a < focuslist.length && focuslist[a]; a++) {" +
                    "if ($(document.activeElement)[0] == $(focuslist[a])[0]) {" +
                    "window.focusIndex = a }}}" +
                    js +
                    "window.FocusChange.InputTouch(focusIndex);})()";
        }
    }
}
