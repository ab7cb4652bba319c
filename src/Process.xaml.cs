/*
 * Lists every user table of the selected database and turns the chosen one into code shown in the
 * window's tabs. The constructor loads all tables with their columns once through
 * CodeBuilder.GetTables into _tables, and the event handlers only read that dictionary. Selecting
 * a table regenerates the entity, stored procedure, BLL and web page text. The merge button
 * applies the user's template to that table, and the solution button writes files for every table.
 * The solution button checks whether _tables is null before writing anything.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using Microsoft.Win32;
using MyGenerator.cs;

namespace MyGenerator
{
    /// <summary>
    /// Process.xaml 的交互逻辑
    /// </summary>
    public partial class Process : BaseWindow
    {
        #region Private Data

        /// <summary>
        /// 选择的数据库中所有用户表和它们的字段
        /// </summary>
        private Dictionary<string, List<ColumnInfo>> _tables;
        #endregion

        #region Constructor
        /// <summary>
        /// 构造函数
        /// </summary>
        public Process()
        {
            // InitializeComponent must come first because InitWindow writes to LstTables and
            // TxtNote, which exist only after the XAML is loaded.
            InitializeComponent();
            InitWindow();
            //把窗口添加动画效果
            WindowStoryboard();
            SetBackground("/img/mainBg.png");
        }
        #endregion

        #region Event

        /// <summary>
        /// 选择数据表，生成各个标签页的代码
        /// </summary>
        private void LstTables_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The list holds only the table-name strings added by InitWindow, so a null here means
            // nothing is selected.
            string tbName = LstTables.SelectedItem as string;
            if (tbName == null)
            {
                return;
            }
            // Every listed name is a key of _tables, so this lookup finds its column list.
            List<ColumnInfo> columns = _tables[tbName];
            LstColumns.ItemsSource = columns;
            TxtEntity.Text = CodeBuilder.BulidCSharpEntity(tbName, columns);
            TxtSp.Text = CodeBuilder.BulidSp(tbName, columns);
            TxtBll.Text = CodeBuilder.BulidBll(tbName);
            TxtWebFrontEnd.Text = CodeBuilder.BulidWebFrontEnd(tbName, columns);
            TxtWebBackEnd.Text = CodeBuilder.BulidWebBackEnd(tbName, columns);
            TxtNote.Text = "";
        }

        /// <summary>
        /// 用自定义模板为选择的数据表生成代码
        /// </summary>
        private void BtnMerge_Click(object sender, RoutedEventArgs e)
        {
            string tbName = LstTables.SelectedItem as string;
            if (tbName == null)
            {
                TxtNote.Text = "请先选择一个数据表。";
                return;
            }
            try
            {
                // Any exception from evaluating or formatting the template is shown as a template
                // error instead of ending the program.
                TxtUserDefine.Text = CodeBuilder.BulidUserDefine(TxtTemplate.Text, tbName, _tables[tbName]);
                TxtNote.Text = "";
            }
            catch (Exception err)
            {
                TxtNote.Text = "模板错误：" + err.Message;
            }
        }

        /// <summary>
        /// 生成整个VS2010解决方案
        /// </summary>
        private void BtnSolution_Click(object sender, RoutedEventArgs e)
        {
            if (_tables == null)
            {
                return;
            }
            SaveFileDialog dialog = new SaveFileDialog { Filter = "解决方案文件|*.sln", FileName = Program.NameSpace };
            if (dialog.ShowDialog(this) != true)
            {
                return;
            }
            // The trailing backslash is needed because CodeBuilder.WriteFile appends relative
            // paths directly to this folder; for example D:\Out\Shop.sln gives the folder D:\Out\
            // and the solution name Shop.
            Program.SolutionFolderPath = Path.GetDirectoryName(dialog.FileName) + @"\";
            Program.SolutionFileName = Path.GetFileNameWithoutExtension(dialog.FileName);
            try
            {
                CodeBuilder.WriteSolution(_tables);
                TxtNote.Text = string.Format("解决方案已生成：{0}", dialog.FileName);
            }
            catch (Exception err)
            {
                TxtNote.Text = err.Message;
            }
        }

        private void BtnHelp_Click(object sender, RoutedEventArgs e)
        {
            new Help().Show();
        }

        private void BtnAbout_Click(object sender, RoutedEventArgs e)
        {
            new About().Show();
        }

        #endregion

        #region Private Method

        /// <summary>
        /// 初始窗口信息：列出选择的数据库中所有用户表
        /// </summary>
        private void InitWindow()
        {
            Title = string.Format("我的代码生成器 - {0} - {1}", Program.SelectedDbServer, Program.SelectedDb);
            string errMsg;
            // A non-empty errMsg means the query failed; the table list then stays empty.
            _tables = CodeBuilder.GetTables(out errMsg);
            if (!string.IsNullOrEmpty(errMsg))
            {
                TxtNote.Text = errMsg;
                return;
            }
            if (_tables.Count == 0)
            {
                TxtNote.Text = string.Format("数据库中没有用户表: {0}", Program.SelectedDb);
                return;
            }
            foreach (string tbName in _tables.Keys)
            {
                LstTables.Items.Add(tbName);
            }
        }

        #endregion
    }
}
