/*
 * Keeps one shared Profile-based file at Log\backup.bin under the application's startup folder,
 * marks it hidden when it is built, and carries a SelectToUsed flag that nothing here reads.
 * GetFile builds the instance once with double-checked locking. If construction throws, the error
 * is logged and null is returned, and the next call tries again. Clear empties the file in place.
 */
using System;
using System.IO;

namespace XTerminal.Main
	.Instrument
{
	public  class BackupDataFile : Profile
	{
		private static readonly string fullFilName = string.Format("{0}\\Log\\backup.bin", System.Windows.Forms.Application.StartupPath);
		private bool selectToUsed = false;

		#region Singleton
		private static BackupDataFile instance = null;
		private static readonly object syncObject = new object();

		private BackupDataFile(string fullFilName): base(fullFilName){
			FileInfo fi = new FileInfo(FileName);
			if ((fi.Attributes & FileAttributes.Hidden) != FileAttributes.Hidden)
			{
				fi.Attributes |= FileAttributes.Hidden;
			}
		}

		#endregion
		
		public bool SelectToUsed
		{
			get { return selectToUsed; }
			set { selectToUsed = value; }
		}
		/// <summary>
		/// Singleton:Get   BackupDataFile instance
		/// </summary>
		/// <returns>BackupDataFile</returns>
		public static BackupDataFile GetFile()
		{
			// Guarantee Singleton in the situation of Parallel processing, When the multithreading is in use .
			if(instance ==null)            
			{   
				lock(syncObject)
				{ 
					// This second check inside the lock stops two threads that both passed the
					// outer check from each building an instance.
					if(instance == null)   
					{      
						try
						{
							instance = new BackupDataFile(fullFilName);
						}
						catch (Exception ex)
						{
							// On failure instance stays null, so callers must handle a null
							// return.
							Log.GetLog().WriteLine(string.Format("the file: {0} Create failed, the exception is: {1}", fullFilName, ex.ToString()));
						}
						
					}  
				} 
			}
			return instance;
		} 

		public void Clear()
		{
			try
			{
				// FileMode.Open needs the file to exist. A missing file lands in the catch and is
				// logged, not thrown.
				using (FileStream fs = File.Open(FileName, FileMode.Open))
				{
					fs.SetLength(0);
					fs.Close();
					
				}
			}
			catch (Exception ex)
			{
				
				Log.GetLog().WriteLine(string.Format("the file: {0} Clear failed, the exception is: {1}",  FileName, ex.ToString()));
			}
		
		}
	}
}
