/*
 * Gives derived windows two helpers that act on the window itself: a one-second fade from half to
 * full opacity, and a background image loaded from an application pack resource and stretched to
 * fill the window. Call them after InitializeComponent, as About does.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace MyGenerator.cs
{
    /// <summary>
    /// 基Window类
    /// </summary>
    public class BaseWindow : Window
    {
        /// <summary>
        /// 创建Storyboard动画效果
        /// </summary>
        public void WindowStoryboard()
        {
            Storyboard storyboard = new Storyboard();
            // Each call stores its storyboard under a fresh GUID key, so repeated calls never hit
            // a duplicate key in Resources.
            this.Resources.Add(Guid.NewGuid().ToString(), storyboard);
            DoubleAnimation doubleAnimation = new DoubleAnimation();
            Storyboard.SetTarget(doubleAnimation, this);
            Storyboard.SetTargetProperty(doubleAnimation, new PropertyPath("Opacity"));
            doubleAnimation.From = .5;
            doubleAnimation.To = 1;
            storyboard.Duration = new Duration(TimeSpan.FromSeconds(1));
            storyboard.Children.Add(doubleAnimation);
            storyboard.Begin();
        }

        /// <summary>
        /// 设置背景图片
        /// </summary>
        /// <param name="imgUrl">图片URL</param>
        public void SetBackground(string imgUrl)
        {
            ImageBrush imgBrush = new ImageBrush();
            imgBrush.ImageSource = new BitmapImage(new Uri(string.Format("pack://application:,,,{0}", imgUrl)));
            imgBrush.Stretch = Stretch.Fill;
            this.Background = imgBrush;
        }
    }
}
