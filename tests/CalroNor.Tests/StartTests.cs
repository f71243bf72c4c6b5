/*
 * Opens the prepared desktop library with default arguments and checks that, once past the licence
 * step, the main window has the mainL node selected and lists the three prepared families,
 * compared in sorted order.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CalroNor.Tests
{
    [Collection("Desktop")]
    public class StartTests
    {
        [Fact]
        public void MainWindowLoadsThePreparedLibraryBehindTheLicenceStep()
        {
            using (var lib = new DesktopLibrary())
            {
                lib.Open();
                TreeView tree = lib.Get<TreeView>("treeView1");
                DataGridView grid = lib.Get<DataGridView>("dataGridView2");

                Assert.Equal("mainL", tree.SelectedNode.Name);
                string[] names = grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["tbName"].Value as string).ToArray();
                Assert.Equal(new[] { "Desk", "Door Single", "Window Fixed" }, names.OrderBy(n => n));
            }
        }
    }
}
