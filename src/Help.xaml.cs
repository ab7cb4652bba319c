/*
 * Shows a help window with four tabs. Each tab gets its own read-only, wrapping, scrollable text
 * box filled with fixed Chinese text: an introduction, usage steps, a feature list with release
 * history, and author details. The constructor builds the XAML content first, then fills the tabs,
 * and only then calls the base window's storyboard and background helpers with an image path.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using MyGenerator.cs;

namespace MyGenerator
{
    /// <summary>
    /// Help.xaml 的交互逻辑
    /// </summary>
    public partial class Help : BaseWindow
    {
        public Help()
        {
            // This must run before InitTabs, because tabInfo, tabFunc, tabHistory and tabMe are
            // assigned by the generated XAML code and would still be null without it.
            InitializeComponent();
            // The tabs are filled before the window's storyboard and background are applied.
            InitTabs();
            WindowStoryboard();
            SetBackground("/img/helpBg.png");
            
        }

        #region 为各个tab中放的文本
        /// <summary>
        /// Each key builds and attaches its own text box. Calling a key twice replaces that tab's
        /// earlier content.
        /// </summary>
        private void InitTabs()
        {
            InitTabItem("Info");
            InitTabItem("Func");
            InitTabItem("His");
            InitTabItem("Me");
        }
        /// <summary>
        /// Creates a new text box for each call, because a WPF element can have only one parent.
        /// One shared box could not sit in two tabs. The key chooses both the text and the target
        /// tab.
        /// </summary>
        private void InitTabItem(string itemName)
        {
            TextBox text = new TextBox();
            text.TextWrapping = TextWrapping.Wrap;
            // Lets the multi-line text keep its line breaks as a normal text-entry box would.
            text.AcceptsReturn = true;
            // Visible rather than Auto, so the scroll bar is shown even when the text fits.
            text.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
            // Read-only stops edits but still allows the text to be selected and copied.
            text.IsReadOnly = true;
            switch (itemName)
            {
                case "Info":
                    #region
                    // A verbatim string keeps the source's line breaks and leading spaces exactly,
                    // and those become the displayed layout.
                    text.Text = @"写在前面：
        为了不再重复的造轮子了，个人在若干项目的开发过程中，研究出一套简单高效的架构模式，希望大家可以花费一点点时间尝试一下，也许会让你的Coding简单很多。
        整个过程没什么难于实现的地方，偷懒是我想到这个模型的最原始动力。至少这个模式，我只能说，我用起来感觉很方便。
        模式其实是基于简单三层，思想相当简单，菜鸟也是一看就会，如果有人想在其中加入一些设计模式的思想，比如改成工厂三层，我觉得也是比较容易实现的。

框架目标：
        a:让中小型的C#项目开发提速30%
        b:让代码量减少到原来的60%
        c:让项目结构更加清晰
        d:让你更加专注于业务

为什么能做到这一点：
        a:数据库交互只用写一次，即使你不断的增加、修改方法，DAL层的代码都不需要修改；
        b:对于存储过程，不再需要繁琐的设置SQL参数；
        c:每个数据表只对应一个存储过程，结构清晰，易于维护；
        d:BLL支持事务过程，支持选择数据库操作时的智能提示；
        e:页面层的CS代码简单，便于维护和调试；
";
                    // Setting Content makes this text box the tab's single child.
                    tabInfo.Content = text;
                    #endregion
                    break;
                case "Func":
                    #region
                    text.Text = @"数据库篇：
        1 为项目设计好数据库（DataBase），建好表（Table）
        2 为数据库（DataBase）中每个需要维护的表（Table）创建存储过程 （可通过代码生成器自动生成）
        注：注意外键，约束

项目篇：
        1 Model层
            1.1 为每个数据表建立实体类和数据操作方法的枚举，从而实现操作方法的智能提示（可通过代码生成器自动生成）
        2 Web层
            2.1 构造需要操作的实体，并赋值，最后获取返回值（可通过代码生成器自动生成）
        3 BLL层
            3.1 创建调用DAL层函数的类，执行相关业务逻辑并获取返回值（可通过代码生成器自动生成）
        4 DAL层
            4.1 请自己设置 [数据库连接字符串]
            4.2 执行具体的数据库操作（已附带：MailDal.cs）
        5 Utility层
            5.1 方法返回类型控制
        注：注意项目和类（Class）的引用

其它需要的项目文件：
        1 SqlParasMap.xml 请放在WebUI层下面，用于SQL和.Net中数据类型的映射
        2 MainDal.cs 请放在数据库访问(DAL)层下
        3 SetSqlParameters.cs 请放在功能类(Utility)层中，用于设置存储过程的参数
        4 MainUtility.cs 请放在功能类(Utility)层中
        注：上面四个文件必须在你的项目中，同时请把生成的实体类文件需要放在实体类(Model)层中，Bll文件放在业务逻辑(BLL)层中。四个文件在软件根目录 files 文件夹中，请注意项目间的引用关系
";
                    tabFunc.Content = text;
                    #endregion
                    break;
                // The key "His" fills tabHistory, so the key and the control name differ here.
                case "His":
                    #region
                    text.Text = @"基本功能：
        1. 根据需要自动生成实体类、存储过程、WEB层前后端、BLL层的几个基本业务操作的代码。
        2. 支持批量导出代码，生成相应的文件类型，方便直接加入项目；
        3. 支持直接导出VS2010项目 (需要重新编译项目) ；
        4. 支持模板的自定义和20种自定义参数，使用NVelocity规则；
        5. BLL层直接支持T-SQL事务，使用简单；
        6. 绿色软件，体积小，便于携带；
        7. 界面美观，有不错的用户体验；

运行环境：
        1. Win XP/2003/2008/Vista/Win7
        2. .Net Framework 4.0 Client Profile

更新历史：
        最后更新日期： 2011/12/29
        V3.4.0.0
        增加：直接根据数据库生成解决方案
        增加：标签页支持双击关闭
        修改：界面布局调整，增强用户体验
        修改：大幅增强自定义代码功能，可以自定义模板生成复杂代码块
        修改：修复一个数据类型的映射问题
        修改：修复一个已知页面控件显示的错误
        V3.3.0.0
        增加：生成代码支持导出为相关文件
        修改：界面美化，增强用户体验
        修改：代码格式化，自动着色和折叠
        修改：修复一个会导致自动退出的Bug
        修改：部分优化自动生成的代码
        V3.2.0.0
        修改：BLL层代码根据Table自动生成，更加符合面向对象的原则
        修改：WEB前端方法调用更加简单
        修改：修复已知的几个代码生成错误的问题
        修改：Web后台代码调整，更加通用
        V3.1.0.0
        增加：代码生成时对非主键自增字段的处理逻辑
        增加：增加对中文字段和中文数据库名的支持
        修改：存储过程中用中括号括起字段名，避免冲突
        修改：存储过程中增加唯一性确定过程，后端代码在插入和更新的过程中加入唯一性判断的事务
        修改：说明性文字部分修改和修正
        V3.0.0.0
        增加：界面布局调整，更加符合用户体验
        增加：界面切换效果
        修改：取消BLL和DAL层的代码自动生成，改为通用类，无需根据数据表生成
        修改：大幅修改代码生成，支持使用多数据库操作的T-SQL事务，整个数据库访问流程更加灵活，支持数据库操作的智能提示
        修改：修复已知的几个代码生成错误的问题
        V2.1.0.0
        增加：全面支持SQL Server 2008 R2
        修改：修复两个已知会造成程序退出的Bug
        V2.0.0.0 
        增加：BLL，DAL，WEB层的自动代码生成
        增加：“关于”和“帮助”页面
        修改：软件正式更名为 我的代码生成器（My Generator）
        修改：布局调整
        V1.8.0.0
        优化：一些用户体验的调整，切换功能自动生成对应代码，字段列表选择更加符合用户体验
        修改：修复一个生成的代码中，如果有DateTime类型，那么默认空值存入数据库可能会溢出的错误
        修改：增加某些字段类型的精度显示
        修改：登录窗口的服务器和数据库名支持手动输入
        修改：布局调整，增加反选按钮
        V1.7.0.0 
        增加：DB Server的别名功能，可以为同一个DB Server 设置不同的登录账户；
        优化：改进默认本地网站，兼容SQL2005/SQL2008；
        修改：布局调整，可以最小化窗口；
        V1.6.0.0 
        增加：增加多个可自动生成项；
        修改：所有可设置部分整合到一个Config.xml中；
        修改：布局调整；
        V1.5.0.0 
        增加：支持自己导入数据库列表；
        优化：优化了代码，现在远程连接速度大幅度提高；
        修改：更新了SQL代码生成规则；
        修改：完善了C#实体类和存储过程的生成方案；
        修改：布局调整；
        V1.4.0.0 
        增加：可以自动生成每个Table的基本SQL查询语句。
        V1.3.0.0 
        优化：代码优化，调整界面和模板内容；
        修改：软件语言中文化；
        V1.2.0.0
        增加：增加了两个模板；
        优化：代码优化，修复一些Bug；
        V1.1.0.0 
        优化：代码优化，加快远程连接的速度；
        修改：修复一些Bug，调整界面；
        V1.0.0.0 
        增加：提供最基本的实体类生成；

最新版本获取地址：
        http://blog.example/archive/2010/09/02/1816412.html
";
                    // This tab holds the longest text, which is where the always-visible vertical
                    // scroll bar matters most.
                    tabHistory.Content = text;
                    #endregion
                    break;
                case "Me":
                    #region
                    text.Text = @"
性别：男，近30，普普通通程序员一个
从业年限：投身于IT编程已经快六年了。
爱好：多

Email: author#mail.example
QQ: 10000000
";
                    tabMe.Content = text;
                    #endregion
                    break;
                // An unknown key still builds a text box but attaches it nowhere, so nothing
                // appears and the box is discarded.
                default:
                    
                    break;
            }


        }

        #endregion

    }
}
