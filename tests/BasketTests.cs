/*
 * Drives the basket operations of a ClientInterface shown in a window, and checks their effect on
 * the grBasket grid and the BasketException each one throws on bad input. Each test builds a Host
 * from Host.Configuration(false), which saves the relay settings before the control is shown. The
 * PDFs come from Host.Pdf in the per-instance folder. xUnit creates a new instance for each test,
 * so each test gets its own folder. The last test also looks at the log folder under application
 * data around a full transmission.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quatevia.Network;
using Xunit;

namespace Quatevia.ePOP3.Interface.Client.Tests
{
	public class BasketTests
	{
		private readonly string folder = Host.NewFolder();

		[Fact]
		public void Add_ShowsTheFileInTheGrid_AndRefusesAMissingOrRepeatedFile()
		{
			string pdf = Host.Pdf(folder, 1000);
			using (Host host = new Host(Host.Configuration(false)))
			{
				host.Client.AddToBasket(pdf);
				DataGridView grid = host.Find<DataGridView>("grBasket");
				Assert.Equal(1, grid.Rows.Count);
				// The row holds id 1 for the first file, the name without extension, the extension
				// without its dot, and the size as a long, in that column order.
				Assert.Equal(new object[] { 1, Path.GetFileNameWithoutExtension(pdf), "pdf", 1000L }, grid.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value));

				// Adding the same path a second time and adding a path with no file both throw,
				// and the grid keeps its single row.
				Assert.Throws<BasketException>(() => host.Client.AddToBasket(pdf));
				Assert.Throws<BasketException>(() => host.Client.AddToBasket(Path.Combine(folder, "missing.pdf")));
				Assert.Equal(1, grid.Rows.Count);
			}
		}

		[Fact]
		public void Remove_DropsThatFile_AndRefusesAnUnknownId()
		{
			string first = Host.Pdf(folder, 10), second = Host.Pdf(folder, 10);
			using (Host host = new Host(Host.Configuration(false)))
			{
				host.Client.AddToBasket(first);
				host.Client.AddToBasket(second);
				DataGridView grid = host.Find<DataGridView>("grBasket");
				// Sorted by Id from the highest, the grid's first row is the second file
				grid.Sort(grid.Columns[0], ListSortDirection.Descending);
				grid.CurrentCell = grid.Rows[0].Cells[0];
				// The non-public SelectedBasketFileId is read by reflection, so the id removed is
				// the one the current grid row gives, which here is the second file's.
				host.Client.RemoveFromBasket((int)typeof(ClientInterface).GetProperty("SelectedBasketFileId", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(host.Client));
				Assert.Equal(Path.GetFileNameWithoutExtension(first), grid.Rows.Cast<DataGridViewRow>().Single().Cells[1].Value);
				// 99 matches no id, since only two files were added.
				Assert.Throws<BasketException>(() => host.Client.RemoveFromBasket(99));
			}
		}

		[Fact]
		public void Clear_EmptiesTheGrid()
		{
			using (Host host = new Host(Host.Configuration(false)))
			{
				host.Client.AddToBasket(Host.Pdf(folder, 10));
				host.Client.AddToBasket(Host.Pdf(folder, 10));
				host.Client.ClearBasket();
				Assert.Equal(0, host.Find<DataGridView>("grBasket").Rows.Count);
				// After clearing, transmission is refused as well, so the basket counts as empty.
				Assert.Throws<BasketException>(() => host.Client.TransmitBasket());
			}
		}

		[Fact]
		public void Export_WritesTheFilesIntoTheFolder_AndRefusesAnEmptyBasket()
		{
			string destination = Host.NewFolder();
			string[] pdfs = { Host.Pdf(folder, 100), Host.Pdf(folder, 200) };
			using (Host host = new Host(Host.Configuration(false)))
			{
				// Before any file is added, the call fails with the message held in
				// Constants.BasketEmptyException.
				Assert.Equal(Constants.BasketEmptyException, Assert.Throws<BasketException>(() => host.Client.GenerateBasket(destination)).Message);
				foreach (string pdf in pdfs)
					host.Client.AddToBasket(pdf);
				// A Win32Exception from this call is ignored, so the byte check below still runs
				// on the written files.
				try
				{
					host.Client.GenerateBasket(destination);
				}
				catch (Win32Exception)
				{
					// Mono opens no folder (README)
				}
			}
			foreach (string pdf in pdfs)
				Assert.Equal(File.ReadAllBytes(pdf), File.ReadAllBytes(Path.Combine(destination, Path.GetFileName(pdf))));
		}

		[Fact]
		public void EventLog_PurgesWeekOldLogs_AndKeepsTheSessionsMessages()
		{
			string logPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "atih", "logFiles");
			Directory.CreateDirectory(logPath);
			string old = Path.Combine(logPath, "old.log"), recent = Path.Combine(logPath, "recent.log");
			File.WriteAllText(old, "");
			File.WriteAllText(recent, "");
			// At 8 and 6 days old, the two files sit either side of one week, so opening the
			// control should delete only the older one.
			File.SetLastWriteTime(old, DateTime.Now.AddDays(-8));
			File.SetLastWriteTime(recent, DateTime.Now.AddDays(-6));
			// Set one second back, so a log written in the same second still passes the time
			// filter below.
			DateTime start = DateTime.Now.AddSeconds(-1);
			string pdf = Host.Pdf(folder, 10);
			using (Host host = new Host(Host.Configuration(false)))
			{
				Assert.False(File.Exists(old));
				Assert.True(File.Exists(recent));
				host.Client.AddToBasket(pdf);
				Assert.True(host.Client.TransmitBasket());
				host.Form.Close();
			}
			// Among the log__*.log files written since the start, one must contain the sending
			// line for this PDF.
			Assert.Contains(Directory.GetFiles(logPath, "log__*.log").Where(f => File.GetLastWriteTime(f) >= start), f => File.ReadAllText(f).Contains("Sending " + Path.GetFileName(pdf)));
			// Removes the kept file so that it does not stay in the shared log folder.
			File.Delete(recent);
		}
	}
}
