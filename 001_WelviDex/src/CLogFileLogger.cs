/*
 * Writes raw Unity log messages to CLog.log in Paths.LogFolder. The constructor subscribes to
 * CLog's OnDeepLog and then writes a session header with the user, date, version, application
 * paths and configured folders. Each message gets a time prefix and is appended to a
 * StringBuilder. With a threshold of 1, the buffer is flushed to disk after every message. File
 * errors are swallowed and the buffer is cleared anyway, so a failed write loses those lines.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

public class CLogFileLogger
{
	/// <summary>
	/// The alignments left-pad the label and the value to fixed widths, 8/25 or 35/100 characters,
	/// so the header columns line up.
	/// </summary>
	const string SHORT_FORMAT = "{0,-8} {1,-25}\n";
	const string LONG_FORMAT = "{0,-35} {1,-100}\n";

	const int BUILDER_THESHOLD = 1;

	StringBuilder builder;
	readonly string fullPath = string.Empty;

	public CLogFileLogger(CLog log)
	{
		builder = new StringBuilder();
		fullPath = Path.Combine(Paths.LogFolder, "CLog.log");

		log.OnDeepLog += OnDeepLog;
		
		StringBuilder sb = new StringBuilder();
		sb.AppendLine();
		sb.AppendLine("------------------------------");
		sb.AppendLine(" -- Starting new session! -- ");
		sb.AppendLine("------------------------------");
		sb.AppendFormat(SHORT_FORMAT, "USER:", Environment.UserName);
		sb.AppendFormat(SHORT_FORMAT, "DATE:", DateTime.Now);
		sb.AppendFormat(SHORT_FORMAT, "VERSION:", VersionNumber.FullVersion);
		sb.AppendLine("-----------------------------");
		sb.AppendFormat(LONG_FORMAT, "Application data path:", Application.dataPath);
		sb.AppendFormat(LONG_FORMAT, "Application persistent data path:", Application.persistentDataPath);
		sb.AppendFormat(LONG_FORMAT, "Application temporary cache path:", Application.temporaryCachePath);
		sb.AppendFormat(LONG_FORMAT, "Application streaming assets path:", Application.streamingAssetsPath);
		sb.AppendLine();
		sb.AppendFormat(LONG_FORMAT, "Configured log path:", Paths.LogFolder);
		sb.AppendFormat(LONG_FORMAT, "Configured save path:", Paths.SaveFolder);
		sb.AppendFormat(LONG_FORMAT, "Configured config path:", Paths.ConfigFolder);
		sb.AppendLine("-----------------------------");

		AddToBuffer(sb.ToString());
		WriteBuilderToFile();
	}

	void OnDeepLog(string logString, string stackTrace, LogType type)
	{
		// Example line: "14:03:07[Warning] text \n trace", with no space between the time and the
		// tag.
		string output = DateTime.Now.ToLocalTime().ToString("HH:mm:ss");

		switch (type)
		{
			case LogType.Exception:
			case LogType.Error:
			case LogType.Warning:
				// Only warnings, errors and exceptions carry the stack trace.
				output += string.Format("[{0}] {1} \n {2}", type, logString, stackTrace);
				break;
			default:
				output += string.Format("[{0}] {1}", type, logString);
				break;
		}

		AddToBuffer(output);

		if (builder.Length >= BUILDER_THESHOLD)
			WriteBuilderToFile();
	}

	void ClearBuilder()
	{
		builder.Length = 0;
	}

	void AddToBuffer(string entry)
	{
		builder.AppendLine(entry);
	}

	void WriteBuilderToFile()
	{
		if (string.IsNullOrEmpty(fullPath))
			return;

		if (!Directory.Exists(Path.GetDirectoryName(fullPath)))
			Directory.CreateDirectory(Path.GetDirectoryName(fullPath));

		// An existing file is appended to; a new one is created with WriteLine, which adds one
		// extra line break.
		if (File.Exists(fullPath))
		{
			try
			{
				using (StreamWriter sw = File.AppendText(fullPath))
					sw.Write(builder.ToString());
			}
			catch (Exception) { }
		}
		else
		{
			try
			{
				using (StreamWriter sw = File.CreateText(fullPath))
					sw.WriteLine(builder.ToString());
			}
			catch (Exception) { }
		}

		ClearBuilder();
	}
}
