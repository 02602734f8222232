/*
 * A Windows Forms window that reads the DLL files in a "Dlls" folder, resolved against the current
 * working directory, and fills a list box with their names, the types each assembly holds, or the
 * string from calling makeStr on a new instance of each type. Every button handler clears the list
 * and then inserts at index 0, so the newest line shows at the top. On load the form sets up
 * shadow copying for that folder before any of these DLLs are loaded.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

namespace testReadDll{ 
	public class frmMain : System.Windows.Forms.Form{
		private System.Windows.Forms.ListBox lstValue;
		private System.Windows.Forms.Button btnDllName;
		private System.Windows.Forms.Button btnAssembly;
		private System.Windows.Forms.Button btnInvoke;
		/// <summary>
		/// Required designer variable.
		/// </summary> 
		private System.ComponentModel.Container components = null;

		public frmMain(){
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}		

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ){
			if( disposing ){
				if(components != null){
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent(){
			this.lstValue = new System.Windows.Forms.ListBox();
			this.btnDllName = new System.Windows.Forms.Button();
			this.btnAssembly = new System.Windows.Forms.Button();
			this.btnInvoke = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lstValue
			// 
			this.lstValue.ItemHeight = 12;
			this.lstValue.Location = new System.Drawing.Point(10, 26);
			this.lstValue.Name = "lstValue";
			this.lstValue.Size = new System.Drawing.Size(614, 136);
			this.lstValue.TabIndex = 0;
			// 
			// btnDllName
			// 
			this.btnDllName.Location = new System.Drawing.Point(16, 184);
			this.btnDllName.Name = "btnDllName";
			this.btnDllName.Size = new System.Drawing.Size(135, 25);
			this.btnDllName.TabIndex = 1;
			this.btnDllName.Text = "获取DLL名字集";
			this.btnDllName.Click += new System.EventHandler(this.btnDllName_Click);
			// 
			// btnAssembly
			// 
			this.btnAssembly.Location = new System.Drawing.Point(160, 184);
			this.btnAssembly.Name = "btnAssembly";
			this.btnAssembly.Size = new System.Drawing.Size(135, 25);
			this.btnAssembly.TabIndex = 2;
			this.btnAssembly.Text = "获取程序集信息";
			this.btnAssembly.Click += new System.EventHandler(this.btnAssembly_Click);
			// 
			// btnInvoke
			// 
			this.btnInvoke.Location = new System.Drawing.Point(304, 184);
			this.btnInvoke.Name = "btnInvoke";
			this.btnInvoke.Size = new System.Drawing.Size(135, 25);
			this.btnInvoke.TabIndex = 3;
			this.btnInvoke.Text = "统一调用makeStr";
			this.btnInvoke.Click += new System.EventHandler(this.btnInvoke_Click);
			// 
			// frmMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(640, 229);
			this.Controls.Add(this.btnInvoke);
			this.Controls.Add(this.btnAssembly);
			this.Controls.Add(this.btnDllName);
			this.Controls.Add(this.lstValue);
			this.Name = "frmMain";
			this.Text = "读取DLL的对象相关信息";
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() {
			Application.Run(new frmMain());
		}

		private void btnDllName_Click(object sender, System.EventArgs e){
			//清除所有项目
			lstValue.Items.Clear();
			//获取Dlls目录，此处使用的是相对目录
			DirectoryInfo dir = new DirectoryInfo("Dlls");
			//此处遍历了Dlls目录下的所有dll文件
			string strDllName;
			foreach(FileInfo fi in dir.GetFiles("*.dll")){
				// Strips the extension text from the file name, e.g. "Calc.dll" becomes "Calc".
				strDllName = fi.Name.Replace(fi.Extension,"");
				// Inserting at the top shows the names in reverse of the order GetFiles returned
				// them.
				lstValue.Items.Insert(0,strDllName);
			}
		}

		private void btnAssembly_Click(object sender, System.EventArgs e){
			//清除所有项目
			lstValue.Items.Clear();
			//获取Dlls目录，此处使用的是相对目录
			DirectoryInfo dir = new DirectoryInfo("Dlls");
			//此处遍历了Dlls目录下的所有dll文件
			string strDllName;
			Assembly assm;
			foreach(FileInfo fi in dir.GetFiles("*.dll")){
				strDllName = Path.Combine(dir.FullName, fi.Name);
				// A file that cannot be loaded as an assembly throws here, outside any try, and
				// ends the whole scan.
				assm = Assembly.LoadFrom(strDllName);
				lstValue.Items.Insert(0,(assm.FullName + "的信息："));
				//遍历dll文件中的所有类型
				foreach(Type t in assm.GetTypes())
					lstValue.Items.Insert(0,(t.Name + "," + t.Namespace));
			}
		}

		private void btnInvoke_Click(object sender, System.EventArgs e){
			lstValue.Items.Clear();
			//Dlls目录
			DirectoryInfo dir = new DirectoryInfo("Dlls");
			//Dll字符串
			string strDllName;
			//Assembly，用来动态装载Dlls目录下的dll文件
			Assembly assm;
			//执行makeStr()函数时需要的实例
			object obj;
			//执行makeStr()函数后捕获到函数的返回值
			string s;
			//遍历Dlls目录下的所有dll文件
			foreach(FileInfo fi in dir.GetFiles("*.dll")){
				strDllName = Path.Combine(dir.FullName, fi.Name);
				assm = Assembly.LoadFrom(strDllName);
				lstValue.Items.Insert(0,(assm.FullName + "的调用结果："));
				// One try covers every type of this assembly, so the first type without a public
				// parameterless constructor or public makeStr stops the rest of its types. The
				// error text is listed and the loop goes on to the next DLL.
				try{
					//遍历动态装载的dll中的所有类型
					foreach(Type t in assm.GetTypes()){
						//此处使用了Invoke来实现类型的实例化
						obj = t.InvokeMember(null,
							BindingFlags.CreateInstance|BindingFlags.Public|BindingFlags.Instance, null, 
							null, null );
						//调用makeStr()方法
						s = (string)t.InvokeMember("makeStr",BindingFlags.Public|BindingFlags.Instance|BindingFlags.InvokeMethod, null, 
							obj, null );
						lstValue.Items.Insert(0,s);
					}
				}catch(Exception ex){
					lstValue.Items.Insert(0,ex.ToString());
				}				
			}
		}

		private void frmMain_Load(object sender, System.EventArgs e){
			// 获取Dlls目录
			// DirectoryInfo类是C#中的一个类，位于命名空间System.IO下，此类对象可以是一个相对目录，也可以是绝对目录
			DirectoryInfo di = new DirectoryInfo("Dlls");
			// Runs in Load, before any button can load a DLL. Shadow copies are written to
			// Dlls\Cache for assemblies in the Dlls folder.
			AppDomain.CurrentDomain.SetCachePath(di.FullName + @"\Cache");
			AppDomain.CurrentDomain.SetShadowCopyPath(di.FullName);
			AppDomain.CurrentDomain.SetShadowCopyFiles();			
		}
		
	}
}
