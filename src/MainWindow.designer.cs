using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System;

namespace BrivaNia {
    public delegate void MyDelegate();

    /// <summary>
    /// MainWindow
    /// </summary>
    public partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        
        public startUpWindow startWindow;
        
        internal System.Windows.Controls.Button runProg1;
        
        internal System.Windows.Controls.Button exitMenu;
        
        internal System.Windows.Controls.Button ScanForDevices;
        
        internal System.Windows.Controls.ComboBox Options;
        
        internal System.Windows.Controls.ComboBox CardTags;
        
        internal System.Windows.Controls.RadioButton PrimaryButton;
        
        internal System.Windows.Controls.RadioButton SecondaryButton;
        
        internal System.Windows.Controls.ComboBox comportList;
        
        internal System.Windows.Controls.Button runProg11;
        
        internal System.Windows.Controls.Button exitMenu1;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/JalroRa SW02;component/mainwindow.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\MainWindow.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.runProg1 = ((System.Windows.Controls.Button)(target));
            
            #line 199 "..\..\MainWindow.xaml"
            this.runProg1.Click += new System.Windows.RoutedEventHandler(this.runProg1_Click);
            
            #line default
            #line hidden
            return;
            case 2:
            this.exitMenu = ((System.Windows.Controls.Button)(target));
            
            #line 200 "..\..\MainWindow.xaml"
            this.exitMenu.Click += new System.Windows.RoutedEventHandler(this.exitMenu_Click);
            
            #line default
            #line hidden
            return;
            case 3:
            this.ScanForDevices = ((System.Windows.Controls.Button)(target));
            
            #line 209 "..\..\MainWindow.xaml"
            this.ScanForDevices.Click += new System.Windows.RoutedEventHandler(this.SearchAddress_click);
            
            #line default
            #line hidden
            return;
            case 4:
            this.Options = ((System.Windows.Controls.ComboBox)(target));
            
            #line 213 "..\..\MainWindow.xaml"
            this.Options.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.Options_SelectionChanged);
            
            #line default
            #line hidden
            return;
            case 5:
            this.CardTags = ((System.Windows.Controls.ComboBox)(target));
            
            #line 214 "..\..\MainWindow.xaml"
            this.CardTags.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.CardTags_SelectionChanged);
            
            #line default
            #line hidden
            return;
            case 6:
            this.PrimaryButton = ((System.Windows.Controls.RadioButton)(target));
            
            #line 228 "..\..\MainWindow.xaml"
            this.PrimaryButton.Checked += new System.Windows.RoutedEventHandler(this.PrimaryButton_Checked);
            
            #line default
            #line hidden
            return;
            case 7:
            this.SecondaryButton = ((System.Windows.Controls.RadioButton)(target));
            
            #line 229 "..\..\MainWindow.xaml"
            this.SecondaryButton.Checked += new System.Windows.RoutedEventHandler(this.SecondaryButton_Checked);
            
            #line default
            #line hidden
            return;
            case 8:
            
            #line 230 "..\..\MainWindow.xaml"
            ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.scanForComports);
            
            #line default
            #line hidden
            return;
            case 9:
            this.comportList = ((System.Windows.Controls.ComboBox)(target));
            
            #line 231 "..\..\MainWindow.xaml"
            this.comportList.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.comportList_SelectionChanged);
            
            #line default
            #line hidden
            return;
            case 10:
            this.runProg11 = ((System.Windows.Controls.Button)(target));
            
            #line 246 "..\..\MainWindow.xaml"
            this.runProg11.Click += new System.Windows.RoutedEventHandler(this.runProg1_Click);
            
            #line default
            #line hidden
            return;
            case 11:
            this.exitMenu1 = ((System.Windows.Controls.Button)(target));
            
            #line 255 "..\..\MainWindow.xaml"
            this.exitMenu1.Click += new System.Windows.RoutedEventHandler(this.exitMenu_Click);
            
            #line default
            #line hidden
            return;
            }
            this._contentLoaded = true;
        }
    }
}
