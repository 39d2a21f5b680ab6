#if LICENSE_SETTING_TOOL
using TransitionDirection = LicenseSettingTool.Models.ETransitionDirection;
#else
using LicenseManagerTool.Models.Enums;
#endif
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace LicenseManagerTool.Views
{
    /// <summary>
    /// TransitionControl.xaml に対する相互作用ロジック
    /// </summary>
    public partial class TransitionControl : UserControl
    {
        /// <summary>
        /// Each slide runs for this long and uses the same value for both the incoming and the
        /// outgoing content.
        /// </summary>
        private readonly TimeSpan AnimationTime = TimeSpan.FromMilliseconds(500);
        /// <summary>
        /// This gap is added to the slide distance so the two contents stay apart while they move.
        /// With ActualWidth 300 the distance is 310.
        /// </summary>
        private readonly double ContentGap = 10;

        /// <summary>
        /// This is true when ContentA holds the current content. It starts false, so the first
        /// Content value goes into ContentA and sets it to true.
        /// </summary>
        private bool _isCurrentA;

        /// <summary>
        /// This holds the storyboard whose completion raises PlaybackCompFlag. The Loaded
        /// storyboard is never stored here, so it never sets the flag.
        /// </summary>
        private Storyboard _storyboard;

        #region DependencyProperty
        /// <summary>
        /// コンテンツ
        /// </summary>
        public static readonly DependencyProperty ContentProperty =
            DependencyProperty.Register(
                "Content",
                typeof(object),
                typeof(TransitionControl),
                new PropertyMetadata(null, OnContentChanged));

        /// <summary>
        /// コンテンツA
        /// </summary>
        public static readonly DependencyProperty ContentAProperty =
            DependencyProperty.Register(
                "ContentA",
                typeof(object),
                typeof(TransitionControl),
                new PropertyMetadata(null));

        /// <summary>
        /// コンテンツB
        /// </summary>
        public static readonly DependencyProperty ContentBProperty =
            DependencyProperty.Register(
                "ContentB",
                typeof(object),
                typeof(TransitionControl),
                new PropertyMetadata(null));

        /// <summary>
        /// 遷移方向
        /// </summary>
        public static readonly DependencyProperty TransitionDirectionProperty =
            DependencyProperty.Register(
                "TransitionDirection",
                typeof(TransitionDirection),
                typeof(TransitionControl),
                new PropertyMetadata(TransitionDirection.ToLeft));

        /// <summary>
        /// コンテンツAの座標X
        /// </summary>
        public static readonly DependencyProperty ContentAXProperty =
            DependencyProperty.Register(
                "ContentAX",
                typeof(double),
                typeof(TransitionControl),
                new PropertyMetadata(0.0));

        /// <summary>
        /// コンテンツAの座標Y
        /// </summary>
        public static readonly DependencyProperty ContentAYProperty =
            DependencyProperty.Register(
                "ContentAY",
                typeof(double),
                typeof(TransitionControl),
                new PropertyMetadata(0.0));

        /// <summary>
        /// コンテンツBの座標X
        /// </summary>
        public static readonly DependencyProperty ContentBXProperty =
            DependencyProperty.Register(
                "ContentBX",
                typeof(double),
                typeof(TransitionControl),
                new PropertyMetadata(0.0));

        /// <summary>
        /// コンテンツBの座標Y
        /// </summary>
        public static readonly DependencyProperty ContentBYProperty =
            DependencyProperty.Register(
                "ContentBY",
                typeof(double),
                typeof(TransitionControl),
                new PropertyMetadata(0.0));

        //切り替え再生完了フラグプロパティ

        // 依存性プロパティの登録
        public static readonly DependencyProperty PlaybackCompFlagProperty =
            DependencyProperty.Register(
                nameof(PlaybackCompFlag),
                typeof(bool),
                typeof(TransitionControl),
                new PropertyMetadata(false)
            );

        #endregion
        #region PublicProperty
        /// <summary>
        /// 切り替え再生完了フラグ
        /// </summary>
        public bool PlaybackCompFlag
        {
            get { return (bool)GetValue(PlaybackCompFlagProperty); }
            set { SetValue(PlaybackCompFlagProperty, value); }
        }

        /// <summary>
        /// コンテンツ
        /// </summary>
        public object Content
        {
            get { return GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        /// <summary>
        /// コンテンツA
        /// </summary>
        public object ContentA
        {
            get { return GetValue(ContentAProperty); }
            private set { SetValue(ContentAProperty, value); }
        }

        /// <summary>
        /// コンテンツB
        /// </summary>
        public object ContentB
        {
            get { return GetValue(ContentBProperty); }
            private set { SetValue(ContentBProperty, value); }
        }

        /// <summary>
        /// 遷移方向
        /// </summary>
        public TransitionDirection TransitionDirection
        {
            get { return (TransitionDirection)GetValue(TransitionDirectionProperty); }
            set { SetValue(TransitionDirectionProperty, value); }
        }

        /// <summary>
        /// コンテンツAの座標X
        /// </summary>
        public double ContentAX
        {
            get { return (double)GetValue(ContentAXProperty); }
            set { SetValue(ContentAXProperty, value); }
        }

        /// <summary>
        /// コンテンツAの座標Y
        /// </summary>
        public double ContentAY
        {
            get { return (double)GetValue(ContentAYProperty); }
            set { SetValue(ContentAYProperty, value); }
        }

        /// <summary>
        /// コンテンツBの座標X
        /// </summary>
        public double ContentBX
        {
            get { return (double)GetValue(ContentBXProperty); }
            set { SetValue(ContentBXProperty, value); }
        }

        /// <summary>
        /// コンテンツBの座標Y
        /// </summary>
        public double ContentBY
        {
            get { return (double)GetValue(ContentBYProperty); }
            set { SetValue(ContentBYProperty, value); }
        }
        #endregion

        /// <summary>
        /// 引数指定可能化対応
        /// コンストラクタ
        /// </summary>
        public TransitionControl()
        {
            // Call this before any Content change can reach SwapContent. Until the control is
            // loaded, SwapContent only fills the slots and does not animate.
            InitializeComponent();

            // TransitionControlは非同期でデータロードするため
            // 初期表示時にアニメーションが動作してしまうので
            // ローデッド時にアニメーションを初めて動作させる。
            Loaded += TransitionControl_Loaded;
        }

        #region EventHandler
        /// <summary>
        /// 追加対応 切り替えアニメーション
        /// ビューロード時
        /// </summary>
        private void TransitionControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // This snaps the current slot to 0 and pushes the other slot one width to the right
            // with no animation. The argument order is the reverse of SwapContent's because
            // _isCurrentA was already flipped.
            if (_isCurrentA)
            {
                GetStoryboardSwitch("ContentB", "ContentA").Begin();
            }
            else
            {
                GetStoryboardSwitch("ContentA", "ContentB").Begin();
            }
        }

        /// <summary>
        /// WPF calls this only when the new value differs from the old one, so setting the same
        /// object again does not animate. Null is stored like any other value and still causes a
        /// slide.
        /// </summary>
        static void OnContentChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            (sender as TransitionControl)?.SwapContent();
        }

        /// <summary>
        /// 引数指定可能化対応
        /// ストーリーボード完了時
        /// </summary>
        private void StoryBoard_Completed(object sender, EventArgs e)
        {
            // This handler only ever sets the flag to true. Anything that waits for the next
            // transition must set it back to false itself.
            PlaybackCompFlag = true;
            _storyboard = null;
        }
        #endregion
        #region private method
        private void SwapContent()
        {
            string prev;
            string next;

            // Write the new content into the slot that is not showing, so the old content stays
            // visible in its own slot during the slide.
            if (_isCurrentA)
            {
                ContentB = Content;

                prev = "ContentA";
                next = "ContentB";
            }
            else
            {
                ContentA = Content;

                prev = "ContentB";
                next = "ContentA";
            }

            // Flip before the initialization check, so the slot state stays correct even when no
            // animation runs.
            _isCurrentA = !_isCurrentA;

            // Before the control is loaded, ActualWidth and ActualHeight have not been measured yet.
            // The Loaded handler positions the slots once layout is done.
            if (!IsLoaded)
            {
                return;
            }

            // Each transition gets a new storyboard. Its animations keep their final values after
            // completion, so the slots stay where the last slide left them. A slide that a newer
            // one has replaced before its end does not raise the flag.
            var storyboard = GetStoryboard(prev, next);
            _storyboard = storyboard;
            _storyboard.Completed += (sender, e) =>
            {
                if (_storyboard == storyboard)
                {
                    StoryBoard_Completed(sender, e);
                }
            };
            _storyboard.Begin();
        }

        private Storyboard GetStoryboard(string prev, string next)
        {
            switch (TransitionDirection)
            {
                case TransitionDirection.Switch:
                    return GetStoryboardSwitch(prev, next);
                case TransitionDirection.ToLeft:
                    return GetStoryboardToLeft(prev, next);
                case TransitionDirection.ToRight:
                    return GetStoryboardToRight(prev, next);
                case TransitionDirection.ToTop:
                    return GetStoryboardToTop(prev, next);
                case TransitionDirection.ToBottom:
                    return GetStoryboardToBottom(prev, next);
                default:
                    // This is reached only when a value that is not defined in the enum is cast to
                    // TransitionDirection.
                    throw new InvalidOperationException("TransitionDirectionプロパティに不正な値が設定されています。設定値:" + TransitionDirection.ToString());
            }
        }

        /// <summary>
        /// This swaps instantly because every animation here has zero duration. prev is parked one
        /// width to the right, off screen, and next sits at 0,0.
        /// </summary>
        private Storyboard GetStoryboardSwitch(string prev, string next)
        {
            string prevX = prev + "X";
            string prevY = prev + "Y";

            string nextX = next + "X";
            string nextY = next + "Y";

            // This reads ActualWidth at the moment the storyboard is built. If that is 0, the
            // offset is only the 10-pixel gap.
            double width = ActualWidth + ContentGap;

            return new Storyboard
            {
                Children = new TimelineCollection
                {
                    // 00.00秒時点
                    CreateMoveAnimation(prevX, TimeSpan.Zero, TimeSpan.Zero, width),
                    CreateMoveAnimation(prevY, TimeSpan.Zero, TimeSpan.Zero, 0),
                    CreateMoveAnimation(nextX, TimeSpan.Zero, TimeSpan.Zero, 0),
                    CreateMoveAnimation(nextY, TimeSpan.Zero, TimeSpan.Zero, 0),
                }
            };
        }

        /// <summary>
        /// next starts one width to the right and slides to 0 while prev slides to -width. With
        /// width 310, next goes 310 to 0 and prev goes 0 to -310. Only the X of prev changes; its Y
        /// is left as it was.
        /// </summary>
        private Storyboard GetStoryboardToLeft(string prev, string next)
        {
            string prevX = prev + "X";

            string nextX = next + "X";
            string nextY = next + "Y";

            double width = ActualWidth + ContentGap;

            return new Storyboard
            {
                Children = new TimelineCollection
                {
                    // 00.00秒時点
                    CreateMoveAnimation(nextX, TimeSpan.Zero, TimeSpan.Zero, width),
                    CreateMoveAnimation(nextY, TimeSpan.Zero, TimeSpan.Zero, 0),

                    // 00.00秒 - 00.50秒
                    CreateMoveAnimation(nextX, TimeSpan.Zero, AnimationTime, 0),
                    CreateMoveAnimation(prevX, TimeSpan.Zero, AnimationTime, -width),
                }
            };
        }

        /// <summary>
        /// This mirrors the ToLeft case. next starts at -width and prev leaves to +width.
        /// </summary>
        private Storyboard GetStoryboardToRight(string prev, string next)
        {
            string prevX = prev + "X";

            string nextX = next + "X";
            string nextY = next + "Y";

            double width = ActualWidth + ContentGap;

            return new Storyboard
            {
                Children = new TimelineCollection
                {
                    // 00.00秒時点
                    CreateMoveAnimation(nextX, TimeSpan.Zero, TimeSpan.Zero, -width),
                    CreateMoveAnimation(nextY, TimeSpan.Zero, TimeSpan.Zero, 0),

                    // 00.00秒 - 00.50秒
                    CreateMoveAnimation(nextX, TimeSpan.Zero, AnimationTime, 0),
                    CreateMoveAnimation(prevX, TimeSpan.Zero, AnimationTime, width),
                }
            };
        }

        /// <summary>
        /// This is the vertical version of ToLeft. next rises from +height to 0 and prev moves to
        /// -height. next's X is reset to 0 so it lines up with the slot it replaces.
        /// </summary>
        private Storyboard GetStoryboardToTop(string prev, string next)
        {
            string prevY = prev + "Y";

            string nextX = next + "X";
            string nextY = next + "Y";

            double height = ActualHeight + ContentGap;

            return new Storyboard
            {
                Children = new TimelineCollection
                {
                    // 00.00秒時点
                    CreateMoveAnimation(nextY, TimeSpan.Zero, TimeSpan.Zero, height),
                    CreateMoveAnimation(nextX, TimeSpan.Zero, TimeSpan.Zero, 0),

                    // 00.00秒 - 00.50秒
                    CreateMoveAnimation(nextY, TimeSpan.Zero, AnimationTime, 0),
                    CreateMoveAnimation(prevY, TimeSpan.Zero, AnimationTime, -height),
                }
            };
        }

        /// <summary>
        /// This mirrors the ToTop case. next drops in from -height and prev leaves to +height.
        /// </summary>
        private Storyboard GetStoryboardToBottom(string prev, string next)
        {
            string prevY = prev + "Y";

            string nextX = next + "X";
            string nextY = next + "Y";

            double height = ActualHeight + ContentGap;

            return new Storyboard
            {
                Children = new TimelineCollection
                {
                    // 00.00秒時点
                    CreateMoveAnimation(nextY, TimeSpan.Zero, TimeSpan.Zero, -height),
                    CreateMoveAnimation(nextX, TimeSpan.Zero, TimeSpan.Zero, 0),

                    // 00.00秒 - 00.50秒
                    CreateMoveAnimation(nextY, TimeSpan.Zero, AnimationTime, 0),
                    CreateMoveAnimation(prevY, TimeSpan.Zero, AnimationTime, height),
                }
            };
        }

        /// <summary>
        /// target must match a registered property name ("ContentAX", "ContentBY", and so on). The
        /// slot strings built above depend on that naming.
        /// </summary>
        private DoubleAnimation CreateMoveAnimation(string target, TimeSpan begin, TimeSpan duration, double to)
        {
            var animation = new DoubleAnimation
            {
                BeginTime = begin,
                Duration = new Duration(duration),
                To = to,
                AccelerationRatio = 0.3,
                DecelerationRatio = 0.3,
            };

            // The animation targets this control, not the child elements, so the XAML must bind
            // the slot positions to these properties.
            Storyboard.SetTarget(animation, this);
            Storyboard.SetTargetProperty(animation, new PropertyPath(target));

            return animation;
        }
        #endregion
    }
}
