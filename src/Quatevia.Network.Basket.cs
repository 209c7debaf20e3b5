/*
 * A basket of files kept as copies in a folder of its own, shown as a dataset, exported to a
 * folder or transmitted through the transmitter that a derived class connects. Every progression
 * message is raised to the handlers and written to the event log.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Quatevia.ePOP3;

namespace Quatevia.Network
{
	/// <summary>
	/// Every added file is copied into the basket's folder, and RemoveFile and Clear delete those
	/// copies. Only one folder is created, in the constructor.
	/// </summary>
	public class Basket
	{
		#region Constants
		public const string ColumnNameId = "Id";
		public const string ColumnNameFileName = "File name";
		public const string ColumnNameFileExt = "Extension";
		public const string ColumnNameFileSize = "Size";
		#endregion

		#region Fields
		private string basketPath;
		private List<BasketFile> files = new List<BasketFile>();
		/// <summary>
		/// Ids start at 1 and only grow, so a removed Id is never reused. For example, adding a and
		/// b gives 1 and 2; removing 1 and then adding c gives 3.
		/// </summary>
		private int nextId = 1;
		/// <summary>
		/// Volatile, so that a value set on another thread is seen by the loop in Transmit.
		/// </summary>
		private volatile bool cancelNeeded;
		#endregion

		public event BasketProgressionEventHandler Progression;

		public Basket(string _tempPath)
		{
			// A null or empty path falls back to the system temp folder. Each basket gets its own
			// GUID-named folder inside it.
			if (string.IsNullOrEmpty(_tempPath))
				_tempPath = Path.GetTempPath();
			basketPath = Path.Combine(_tempPath, "basket_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(basketPath);
		}

		#region Properties
		public string Comments { get; set; }

		public NetworkEventLog EventLog { get; set; }

		public Transmitter Transmitter { get; protected set; }

		public bool CancelNeeded
		{
			get
			{
				return cancelNeeded;
			}
			set
			{
				cancelNeeded = value;
			}
		}

		public int FilesCount
		{
			get
			{
				return files.Count;
			}
		}
		#endregion

		#region Files
		public BasketFile AddFile(string _filePath)
		{
			if (!File.Exists(_filePath))
				throw new BasketException("The file " + _filePath + " does not exist.");
			string name = Path.GetFileName(_filePath);
			// Names are compared ignoring case, so "A.pdf" and "a.PDF" clash. Export writes files
			// under these names.
			foreach (BasketFile file in files)
				if (string.Equals(file.Name, name, StringComparison.OrdinalIgnoreCase))
					throw new BasketException("The file " + name + " is already in the basket.");

			// The copy is prefixed with its Id, e.g. "3_report.pdf". This keeps it apart from a
			// copy of a removed file with the same name.
			BasketFile added = new BasketFile(nextId, name, Path.Combine(basketPath, nextId + "_" + name));
			File.Copy(_filePath, added.Path);
			// The Id advances and the file is listed only after File.Copy succeeded, so a failed
			// copy leaves the basket unchanged.
			nextId++;
			files.Add(added);
			return added;
		}

		public BasketFile FindFileById(int _id)
		{
			foreach (BasketFile file in files)
				if (file.Id == _id)
					return file;
			// An unknown Id throws instead of returning null.
			throw new BasketException("There is no file " + _id + " in the basket.");
		}

		public void RemoveFile(BasketFile _file)
		{
			files.Remove(_file);
			File.Delete(_file.Path);
		}

		public void Clear()
		{
			// If a delete throws, files.Clear is never reached and every entry stays listed.
			foreach (BasketFile file in files)
				File.Delete(file.Path);
			files.Clear();
		}

		public DataSet ToDataset()
		{
			DataSet dataSet = new DataSet("Basket");
			DataTable table = dataSet.Tables.Add("Files");
			table.Columns.Add(ColumnNameId, typeof(int));
			table.Columns.Add(ColumnNameFileName, typeof(string));
			table.Columns.Add(ColumnNameFileExt, typeof(string));
			table.Columns.Add(ColumnNameFileSize, typeof(long));
			// Name and extension are split, with the dot removed: "report.pdf" gives "report" and
			// "pdf". The size is read from the copy on disk.
			foreach (BasketFile file in files)
				table.Rows.Add(file.Id, Path.GetFileNameWithoutExtension(file.Name), Path.GetExtension(file.Name).TrimStart('.'), new FileInfo(file.Path).Length);
			return dataSet;
		}

		public void Export(string _folder)
		{
			// Existing files of the same name in _folder are overwritten.
			foreach (BasketFile file in files)
				File.Copy(file.Path, Path.Combine(_folder, file.Name), true);
		}
		#endregion

		#region Transmission
		/// <summary>
		/// Sends the comments and each file through the connected transmitter, stopping between
		/// two files once CancelNeeded is set. True only when every file was accepted.
		/// </summary>
		public bool Transmit()
		{
			// A refused file only clears successfull. The loop goes on, so every file is still
			// tried.
			bool successfull = true;
			// Resets the flag at the start, so a request made before Transmit is ignored.
			cancelNeeded = false;
			try
			{
				// Comments go first. A refusal throws through CheckAccepted into the catch below,
				// so no file is sent.
				Transmitter.SendComments(Comments ?? string.Empty);
				// Iterates over a snapshot of the list, so the loop does not depend on later
				// changes to files.
				foreach (BasketFile file in files.ToArray())
				{
					// Checked only between files, so a file already being sent finishes first.
					if (cancelNeeded)
					{
						OnProgression(BasketProgressionType.Warning, "Transmission cancelled.", null);
						return false;
					}
					OnProgression(BasketProgressionType.Progress, "Sending " + file.Name, file.Path);
					string reason = Transmitter.SendFile(file.Name, File.ReadAllBytes(file.Path));
					if (reason != null)
					{
						OnProgression(BasketProgressionType.ErrorReport, file.Name + " : " + reason, null);
						successfull = false;
					}
					else
						OnProgression(BasketProgressionType.Progress, file.Name + " sent", null);
				}
			}
			catch (Exception ex)
			{
				// Every exception ends here as an Error message and a false result. This includes
				// the one thrown when no Transmitter is connected.
				OnProgression(BasketProgressionType.Error, ex.Message, ex.ToString());
				return false;
			}
			return successfull;
		}

		public void Disconnect()
		{
			if (Transmitter != null)
			{
				Transmitter.Close();
				// Cleared after Close, so a second Disconnect does nothing.
				Transmitter = null;
			}
		}

		protected void OnProgression(BasketProgressionType _messageType, string _message, string _description)
		{
			// The log line is written before the handlers run, so it is kept even when a handler
			// throws.
			if (EventLog != null)
				EventLog.Write(_messageType, _message, _description);
			if (Progression != null)
				Progression(this, new BasketProgressionEventArgs(_messageType, _message, _description));
		}
		#endregion
	}
}
