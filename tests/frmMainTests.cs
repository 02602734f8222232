/*
 * Tests frmMain by building it, clicking one of its buttons and reading its list box back as
 * strings. Most tests rely on a Dlls folder beside the test binaries holding ADll, BDll and CDll.
 * The tests check the listed library names, the assembly names and types, the makeStr results,
 * where ADll is loaded from, and that one failing library doesn't stop the others.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace testReadDll.Tests{
	// Drives frmMain as Main creates it, in a folder whose Dlls the build filled.
	public class frmMainTests{
		public frmMainTests(){
			// xunit makes a new instance for each test, so this resets the relative paths such as
			// Dlls for every test, including after one that moves into the failing folder.
			Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
		}

		static string[] Click(string button){
			using(frmMain frm = new frmMain()){
				// PerformClick does nothing on a control that can't be selected, so the form must
				// be shown first.
				frm.Show();
				((Button)frm.Controls[button]).PerformClick();
				return ((ListBox)frm.Controls["lstValue"]).Items.Cast<object>().Select(o => o.ToString()).ToArray();
			}
		}

		[Fact]
		public void DllNameListsLibrariesWithoutExtension(){
			// A non-library file that the listing must skip.
			File.WriteAllText(Path.Combine("Dlls", "notes.txt"), "");
			Assert.Equal(new[]{"ADll", "BDll", "CDll"}, Click("btnDllName").OrderBy(s => s));
		}

		[Fact]
		public void AssemblyListsFullNamesAndTypes(){
			string[] items = Click("btnAssembly");
			foreach(string n in new[]{"A", "B", "C"}){
				Assert.Contains(n + "Dll, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null的信息：", items);
				Assert.Contains(n + "Class," + n + "Dll", items);
			}
			// One header line and one type line for each of the three libraries.
			Assert.Equal(6, items.Length);
		}

		[Fact]
		public void InvokeListsWhatEachMakeStrReturns(){
			string[] items = Click("btnInvoke");
			Assert.Contains("ADll make String...", items);
			Assert.Contains("BDll make String...Modify...Add..ok2", items);
			Assert.Contains("cDll make String...Modify...", items);
			Assert.Equal(3, items.Count(s => s.EndsWith("的调用结果：")));
			Assert.Equal(6, items.Length);
		}

		[Fact]
		public void LibrariesAreLoadedFromShadowCopies(){
			Click("btnAssembly");
			Assembly a = AppDomain.CurrentDomain.GetAssemblies().First(x => x.GetName().Name == "ADll");
			// ADll's location must differ from its path in Dlls.
			Assert.NotEqual(Path.GetFullPath(Path.Combine("Dlls", "ADll.dll")), a.Location);
		}

		[Fact]
		public void InvokeListsTheExceptionOfAFailingTypeAndGoesOn(){
			// xunit.abstractions holds interfaces, which no makeStr call can reach.
			Directory.CreateDirectory(Path.Combine("failing", "Dlls"));
			File.Copy(Path.Combine("Dlls", "ADll.dll"), Path.Combine("failing", "Dlls", "ADll.dll"), true);
			File.Copy("xunit.abstractions.dll", Path.Combine("failing", "Dlls", "xunit.abstractions.dll"), true);
			// This folder holds only these two libraries, so only two headers are expected.
			Environment.CurrentDirectory = "failing";
			string[] items = Click("btnInvoke");
			Assert.Contains("ADll make String...", items);
			Assert.Contains(items, s => s.StartsWith("System.MissingMethodException"));
			Assert.Equal(2, items.Count(s => s.EndsWith("的调用结果：")));
		}
	}
}
