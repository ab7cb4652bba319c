/*
 * Builds the About window. After the XAML controls exist, the constructor fills the read-only
 * description box, starts the fade-in inherited from BaseWindow, sets the background image and
 * shows the entry assembly's version.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Reflection;
using MyGenerator.cs;

namespace MyGenerator
{
    /// <summary>
    /// About.xaml 的交互逻辑
    /// </summary>
    public partial class About : BaseWindow
    {
        public About()
        {
            // InitializeComponent must run first, because it creates txtAbout and lblVersion,
            // which the following lines use.
            InitializeComponent();
            InitTxtAbout();
            WindowStoryboard();
            SetBackground("/img/aboutBg.png");

            Assembly assembly = Assembly.GetEntryAssembly();
            lblVersion.Content = string.Format("Version: {0}", assembly.GetName().Version);
        }

        /// <summary>
        /// 初始化关于文字信息
        /// </summary>
        private void InitTxtAbout()
        {
            // AcceptsReturn and Wrap let the embedded \r\n breaks and the long lines display on
            // several lines, and IsReadOnly keeps the text from being edited.
            this.txtAbout.AcceptsReturn = true;
            this.txtAbout.TextWrapping = TextWrapping.Wrap;
            this.txtAbout.IsReadOnly = true;
            this.txtAbout.Text = "        我的代码生成器(My Generator)是一款优秀的C#代码自动生成软件，免费提供给程序员使用。" +
                "希望可以通过这种编程模式，简化程序与数据库的交互，解放大家的双手，让更多的脑细胞消耗在业务逻辑的处理上。\r\n" +
                "        一直以来想自己做个软件，这样转行了也有个东西留下来。这次终于" +
                "狠下心，找了一个容易且又实用的方向，做成了这个代码生成器。希望大家能提出宝贵意见，共同进步。\r\n" +
                "        同时祝所有的程序员同学都能有个好老板，有个好钱途，有个好家庭：）";
        }
    }
}
