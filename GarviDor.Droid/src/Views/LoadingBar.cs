/*
 * Shows and hides an animated loading strip pinned to the bottom of a RelativeLayout. The Visible
 * property is the public entry point. Setting it true inflates and attaches the view on demand,
 * then starts the frame animation. Setting it false stops the animation, detaches the view and
 * drops the reference, so each show builds a fresh view.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Views.Animations;
using Android.App;
using GarviDor.Core.Enums;
using GarviDor.Core.ViewModels;
using GarviDor.Droid.Utils;
using static Android.Views.View;
using Android.Graphics;

namespace GarviDor.Droid.Views
{
	public class LoadingBar
	{
		// Context
		protected Context _context;
		// 本体
		protected View _view;
		// 親ビュー
		protected ViewGroup _container;
		// ローディングレイアウト
		protected LinearLayout _layout;
		// 画像ビュー
		protected ImageView _imageView;
		// 画像アニメーション
		protected AnimationDrawable imageAnim;

		// コンストラクタ
		public LoadingBar(Context context, RelativeLayout container)
		{
			this._context = context;
			this._container = container;
		}

		//-------------------------
		// メソッド
		//-------------------------
		// 生成
		protected void OnCreate()
		{
			// The view is inflated without a parent, so the container's AddView below supplies the
			// RelativeLayout params that are then cast and adjusted.
			var inflater = LayoutInflater.FromContext(_context);
			_view = inflater.Inflate(Resource.Layout.LoadingBar, null);

			// View保持
			_layout = _view.FindViewById<LinearLayout>(Resource.Id.LoadingBarLayout);
			_imageView = _view.FindViewById<ImageView>(Resource.Id.LoadingBarImageView);
			imageAnim = _imageView.Drawable as AnimationDrawable;
			// ViewGroupに追加	
			_container.AddView(_view);
			// レイアウトの設定
			RelativeLayout.LayoutParams param = (RelativeLayout.LayoutParams)_view.LayoutParameters;
			param.Width = ViewGroup.LayoutParams.MatchParent;
			// The strip is full width and 38 dp tall, converted through MetricsUtil.Dip2px, and
			// aligned to the parent's bottom edge.
			param.Height = (int)MetricsUtil.Dip2px(_context, 38f);
			param.AddRule(LayoutRules.AlignParentBottom);
			_view.LayoutParameters = param;
		}

		// 表示可能か
		public bool Visible
		{
			// A live view exists only between Show and Dismiss, because Dismiss sets _view to
			// null. The setter skips all work when the requested state already matches.
			get { return (_view != null); }
			set
			{
				if (value == this.Visible)
				{
					return;
				}

				if (value)
				{
					Show();
				}
				else
				{
					Dismiss();
				}
			}
		}

		// 表示
		protected void Show()
		{
			if (_view == null)
			{
				OnCreate();
			}

			// The slide-up animation and the image animation start only when the view is not
			// already visible, so repeated Show calls add nothing.
			if (_view.Visibility != ViewStates.Visible)
			{
				Animation push = AnimationUtils.LoadAnimation(_context, Resource.Animation.customPopupViewSlideUp);
				push.Duration = 600;
				_view.StartAnimation(push);
				_view.Visibility = ViewStates.Visible;
				// 画像アニメーション開始
				imageAnim.Start();
			}
		}

		// 非表示
		protected void Dismiss()
		{
			if (_view != null && _view.Visibility == ViewStates.Visible)
			{
				// 画像アニメーション停止
				imageAnim.Stop();
				Animation push = AnimationUtils.LoadAnimation(_context, Resource.Animation.customPopupViewSlideUpContrary);
				push.Duration = 600;
				_view.StartAnimation(push);
				_view.Visibility = ViewStates.Gone;
				// ViewGroupから削除
				_container.RemoveView(_view);
				// Clearing the reference makes Visible report false and makes the next Show
				// inflate and add a new view.
				_view = null;
			}
		}
	}
}
