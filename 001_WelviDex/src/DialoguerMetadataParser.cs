using System.Collections.Generic;

/// <summary>
/// Metadata is a space-separated list of key:value pairs, for example "mood:happy speaker:bob".
/// </summary>
public class DialoguerMetadataParser 
{
	/// <summary>
	/// Parses all the metadata, and returns a dictionary of key/value pairs.
	/// </summary>
	/// <returns>The parsed key/value pairs.</returns>
	/// <param name="metadata">Metadata.</param>
	public static Dictionary<string, string> ParseAll(string metadata)
	{
		Dictionary<string, string> parsedData = new Dictionary<string, string>();
		// Only single spaces at the ends are trimmed; tabs or other whitespace stay and become
		// part of a key or value.
		metadata = PrepareMetadata(metadata);
		
		string[] pairs = GetPairs(metadata);
		foreach(string pair in pairs)
		{
			// A value containing a colon splits into three parts and the whole pair is skipped.
			string[] keyValue = pair.Split(':');
			
			// Check for malformed pair
			if(keyValue.Length != 2)
			{
				continue;
			}
			
			// No duplicates
			if(parsedData.ContainsKey(keyValue[0]))
			{
				// The first occurrence of a key wins; later duplicates are ignored. Keys here
				// compare case-sensitively, unlike Parse.
				continue;
			}
			
			// Add to dictionary
			parsedData.Add(keyValue[0], keyValue[1]);
		}
		
		return parsedData;
	}
	
	/// <summary>
	/// Parse the specified metadata for a given key.
	/// </summary>
	/// <param name="metadata">Metadata.</param>
	/// <param name="key">Key.</param>
	public static string Parse(string metadata, string key)
	{
		metadata = PrepareMetadata(metadata);
		
		string[] pairs = GetPairs(metadata);
		for(int i = 0; i < pairs.Length; i++)
		{
			string[] keyValue = pairs[i].Split(':');
			
			// Check for malformed pair
			if(keyValue.Length != 2)
			{
				continue;
			}
			
			// Case insensitive
			if(string.Equals(keyValue[0], key, System.StringComparison.CurrentCultureIgnoreCase))
			{
				return keyValue[1];
			}
		}
		
		// An empty string means not found, and cannot be told apart from a key whose value is
		// empty.
		return string.Empty;
	}
	
	/// <summary>
	/// Parse the specified metadata for a given key.
	/// </summary>
	/// <param name="metadata">Metadata.</param>
	/// <param name="key">Key.</param>
	public static bool Parse(string metadata, string key, out string value)
	{
		value = Parse(metadata, key);
		// A key present with an empty value, such as "key:", reports false.
		return !string.IsNullOrEmpty(value);
	}
	
	// Prepare a metadata string for parsing
	private static string PrepareMetadata(string metadata)
	{
		// Remove any spaces on beginning and end that can mess the parser up
		return metadata.TrimEnd(' ').TrimStart(' ');
	}
	
	// Get the pairs from a metadata string
	private static string[] GetPairs(string metadata)
	{
		return metadata.Split(' ');	// Split into key:value pairs
	}
}
