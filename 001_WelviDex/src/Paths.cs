/*
 * Builds folder paths under the local application data folder. The save, config and log folders
 * all resolve to the same directory, made of Application.companyName and the GAME_NAME constant.
 * AllPaths lists every SpecialFolder with its resolved path, one per line.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

public static class Paths
{
  private const string GAME_NAME = "Aer";

  public static string AllPaths
  {
    get
    {
      var all = new StringBuilder();
      var values = Enum.GetValues(typeof(Environment.SpecialFolder));
      foreach (var specialFolder in values)
      {
        all.AppendLine(string.Format("{0}\t\t\t{1}", specialFolder, Environment.GetFolderPath((Environment.SpecialFolder)specialFolder)));
      }
      return all.ToString();
    }
  }

  public static string BaseFolder
  {
    get
    {
      return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
    }
  }

  public static string SaveFolder
  {
    get
    {
      return Combine(BaseFolder, Application.companyName, GAME_NAME);
    }
  }

  public static string ConfigFolder
  {
    get
    {
      return Combine(BaseFolder, Application.companyName, GAME_NAME);
    }
  }

  public static string LogFolder
  {
    get
    {
      return Combine(BaseFolder, Application.companyName, GAME_NAME);
    }
  }

  public static string ExecutablePath
  {
    get
    {
      return Environment.CurrentDirectory;
    }
  }

  public static string Combine(params string[] paths)
  {
    // An empty argument list throws here. Path.Combine discards earlier parts when a later one is
    // rooted, so ("a", "/b") gives "/b".
    var result = paths[0];
    for (int i = 1; i < paths.Length; i++)
    {
      result = Path.Combine(result, paths[i]);
    }
    return result;
  }
}
