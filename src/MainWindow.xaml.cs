using System;
using System.Data;
using System.Windows;
using System.Windows.Input;
using MyGenerator.cs;


namespace MyGenerator
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : BaseWindow
    {
        #region Public Property
        /// <summary>
        /// Rows of the "server" table, read through their Alias, Address, Id and Pwd columns. GetDt
        /// gives null when Config.xml has no such rows.
        /// </summary>
        public DataTable ServerDt { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// 构造函数
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            // InitWindow fills named controls, so it has to run after InitializeComponent has
            // created them.
            InitWindow();
            //把窗口添加动画效果
            WindowStoryboard();
            SetBackground("/img/mainBg.png");

        }

        
        #endregion

        #region Event

        /// <summary>
        /// 数据库列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void BtnDbList_Click(object sender, RoutedEventArgs e)
        {
            if (IsValid())
            {
                BindDb();
            }
        }

        /// <summary>
        /// 选择数据库
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void CmbDbServer_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            //清除原来加载的所有数据库信息
            CmbDBlist.Items.Clear();
            //设置数据库登录连接信息
            System.Windows.Controls.ComboBox cb = sender as System.Windows.Controls.ComboBox;
            // The database list was cleared just before this, so a list fetched for the previous
            // server can't be carried into Continue with the new server's credentials.
            SetLoginInfo(cb);

        }

        private void BtnContinue_Click(object sender, RoutedEventArgs e)
        {
            // Continue needs both a listed database and valid login fields. The namespace is
            // checked only after both of these pass.
            if (CmbDBlist.SelectedItem != null && IsValid())
            {
                if (string.IsNullOrEmpty(TxtNameSpace.Text))
                {
                    TxtNote.Text = "请输入命名空间（你的项目名）";
                    return;
                }
                DoContinue();
                return;
            }
            // When a database is selected but IsValid failed, the message IsValid wrote stays in
            // TxtNote.
            if (CmbDBlist.SelectedItem == null)
            {
                TxtNote.Text = "请先选择一个数据库。";
            }

        }

        /// <summary>
        /// 打开超链接修改连接字符串
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtLink_MouseDown(object sender, MouseButtonEventArgs e)
        {
            System.Diagnostics.Process.Start("http://blog.example/archive/2010/09/02/1816412.html");
        }

        #endregion

        #region Private Method

        /// <summary>
        /// 初始窗口信息
        /// </summary>
        private void InitWindow()
        {

            InitControl();

        }

        /// <summary>
        /// 初始控件信息
        /// </summary>
        private void InitControl()
        {
                      

            ServerDt = Program.GetDt("server");
            CmbDbServer.Items.Add("(local)");
            foreach (DataRow dr in ServerDt.Rows)
            {
                // Only the alias is shown. BindDb, SetLoginInfo and DoContinue find the row again
                // by this alias to reach its Address, Id and Pwd.
                CmbDbServer.Items.Add(dr["Alias"]);
            }
            // Index 0 is always "(local)", because it is added before the aliases.
            CmbDbServer.SelectedIndex = 0;

            // GetDbList compares against this default login string to choose Windows
            // authentication; for example, machine M and user U give "M\U".
            TxtName.Text = System.Environment.MachineName + @"\" + System.Environment.UserName;
            TxtPwd.Password = "";
            TxtNote.Text = "";
            CmbDBlist.Items.Clear();
        }



        /// <summary>
        /// 获取数据集
        /// </summary>
        private void BindDb()  //数据库列表
        {
            string errMsg;
            string dataSource = null;
            // A selected alias is resolved to its Address, and text typed in the box is used as
            // the address itself. If ServerDt is null, dataSource stays null.
            if (ServerDt != null)
            {
                if (CmbDbServer.SelectedItem != null)
                {
                    foreach (DataRow dr in ServerDt.Rows)
                    {
                        // "(local)" has no row in ServerDt, so choosing it leaves dataSource null.
                        if (dr["Alias"].Equals(CmbDbServer.SelectedItem.ToString()))
                        {
                            dataSource = dr["Address"].ToString();
                            break;
                        }
                    }
                }
                else
                {
                    dataSource = CmbDbServer.Text;
                }

            }

            // Connects to the Master catalog only to read the database names. The database that is
            // actually used is set later, in DoContinue.
            DataTable dbtable = GetDbList(dataSource, "Master", TxtName.Text, TxtPwd.Password, out errMsg);
            // A non-empty errMsg from SqlUtility ends the method here, so the existing list is
            // left unchanged.
            if (!string.IsNullOrEmpty(errMsg))
            {
                TxtNote.Text = errMsg;
                return;
            }
            if (dbtable != null && dbtable.Rows.Count > 0)
            {


                CmbDBlist.Items.Clear();
                for (int i = 0; i < dbtable.Rows.Count; i++)
                {
                    // Only column 0, Name, of each row goes into the list.
                    CmbDBlist.Items.Add(dbtable.Rows[i][0]);
                }
                CmbDBlist.SelectedIndex = 0;
                TxtNote.Text = "";
            }
            else
            {
                TxtNote.Text = string.Format("不存在数据库在服务器: {0}", CmbDbServer.SelectedValue);
            }


        }

        private DataTable GetDbList(string dataSource, string inCa, string uid, string pwd, out string errMsg)
        {
            string conn = "";
            // TxtName.Text is compared here, not uid. When it matches, uid and pwd are left out of
            // the string and Windows authentication is used.
            if (TxtName.Text.Equals(System.Environment.MachineName + @"\" + System.Environment.UserName))
            {
                conn = string.Format("Data Source={0};Initial Catalog={1};Trusted_Connection=SSPI",
                                    dataSource, inCa);

            }
            else
            {
                conn = string.Format("Data Source={0};Initial Catalog={1};Persist Security Info=True;User ID={2};Password={3}",
                                    dataSource, inCa, uid, pwd);

            }
            return SqlUtility.GetDataTableBySqlStr(conn, "Select Name From Master..sysdatabases order by Name", out errMsg);
        }

        /// <summary>
        /// 设置登录信息
        /// </summary>

        private void SetLoginInfo(System.Windows.Controls.ComboBox cb)
        {
            // "(local)" resets the fields to the Windows login with an empty password, an alias
            // copies its row's Id and Pwd, and with nothing selected, a typed "(local)" also
            // resets them.
            if (cb != null)
            {
                if (cb.SelectedItem != null && cb.SelectedItem.Equals("(local)"))
                {
                    TxtName.Text = System.Environment.MachineName + @"\" + System.Environment.UserName;
                    TxtPwd.Password = "";
                    return;
                }
                if (cb.SelectedItem != null && ServerDt != null)
                {

                    foreach (DataRow dr in ServerDt.Rows)
                    {
                        // There is no break, so when aliases are duplicated, the credentials of
                        // the last matching row win.
                        if (dr["Alias"].Equals(cb.SelectedItem))
                        {

                            TxtName.Text = dr["Id"].ToString();
                            TxtPwd.Password = dr["Pwd"].ToString();
                        }
                    }
                }
                else if (cb.Text.Equals("(local)"))
                {
                    TxtName.Text = System.Environment.MachineName + @"\" + System.Environment.UserName;
                    TxtPwd.Password = "";
                }
            }

        }

      

        /// <summary>
        /// 继续
        /// </summary>
        private void DoContinue()
        { 
            Program.NameSpace = TxtNameSpace.Text.Trim();
            // The local server always gets Windows authentication, whatever the login fields hold.
            if (CmbDbServer.SelectedItem != null && (CmbDbServer.SelectedItem.Equals("(local)") || CmbDbServer.Text.Equals("(local)")))
            {
                Program.Connstr = string.Format("Data Source={0};Initial Catalog={1};Trusted_Connection=SSPI",
                                                    "(local)", CmbDBlist.SelectedItem);
                Program.SelectedDbServer = "(local)";
                Program.SelectedDb = CmbDBlist.SelectedItem.ToString();
            }
            else
            {
                if (CmbDbServer.SelectedItem != null)
                {
                    foreach (DataRow dr in ServerDt.Rows)
                    {
                        if (dr["Alias"].Equals(CmbDbServer.SelectedItem.ToString()))
                        {
                            // The Address, not the alias, becomes SelectedDbServer and therefore
                            // the Data Source. If no row matches, SelectedDbServer keeps whatever
                            // value it held before.
                            Program.SelectedDbServer = dr["Address"].ToString();
                            break;
                        }
                    }
                }
                else
                {
                    Program.SelectedDbServer = CmbDbServer.Text;
                }

                Program.SelectedDb = CmbDBlist.SelectedItem.ToString();
                Program.Connstr = string.Format("Data Source={0};Initial Catalog={1};Persist Security Info=True;User ID={2};Password={3}",
                                                Program.SelectedDbServer,
                                                Program.SelectedDb,
                                                TxtName.Text,
                                                TxtPwd.Password);

            }
            // Every Program field is set before the Process window is created and shown, and this
            // window closes after it.
            new Process().Show();
            Close();
        }
        #endregion

        #region
        /// <summary>
        /// 验证是否可以连接数据库
        /// </summary>
        /// <returns></returns>
        private bool IsValid()
        {
            // A login name is required, along with either a selected server or some typed server
            // text.
            if (String.IsNullOrEmpty(TxtName.Text) ||
                (CmbDbServer.SelectedItem == null && String.IsNullOrEmpty(CmbDbServer.Text))
                )
            {
                TxtNote.Text = "请输入数据库服务器和登录名";
                return false;
            }
            // A password is required when the selected item, or the text in the box, is anything
            // other than "(local)".
            if (((CmbDbServer.SelectedItem != null && !CmbDbServer.SelectedItem.Equals("(local)")) || !CmbDbServer.Text.Equals("(local)")) && String.IsNullOrEmpty(TxtPwd.Password))
            {
                TxtNote.Text = "请输入登录密码";
                return false;
            }


            return true;

        }

        #endregion
    }
}
