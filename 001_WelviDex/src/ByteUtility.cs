/*
 * Byte-array helpers: trimming a FlatBuffers array to its finished bytes, dumping bytes as hex
 * text, and finding one byte sequence inside another.
 */
using System;
using System.Text;
using UnityEngine;

public class ByteUtility
{
    /// <summary>
    /// Copies everything from Position to the array's end into an exact-size array. The result has
    /// Position 0 and Offset and Length both equal to that size, for example 1024 minus 824 gives
    /// 200 bytes.
    /// </summary>
    public static ByteBufferInfo StripUnusedBytes(ByteBufferInfo byteBufferInfo)
    {
        int size = byteBufferInfo.Length - byteBufferInfo.Position;
        byte[] copiedBuffer = new byte[size];
        System.Buffer.BlockCopy(byteBufferInfo.Buffer, byteBufferInfo.Position, copiedBuffer, 0, size);
        return new ByteBufferInfo(copiedBuffer, 0, size, copiedBuffer.Length);
    }

    /// <summary>
    /// Prints eight bytes per line, labelled such as 0000 -&gt; 0008, and puts the remainder on a
    /// final line. 19 bytes give two full lines plus one line for bytes 16 to 18; an empty array
    /// gives one blank line.
    /// </summary>
    public static string ByteArrayToString(byte[] bytes)
    {
        StringBuilder str = new StringBuilder();

        int leftOver = bytes.Length % 8;
        int maxLength = bytes.Length - leftOver;
        string space = " ";

        for (int i = 0; i < maxLength; i += 8)
        {

            // The x8 format pads each byte to eight hex digits, so 26 prints as 0x0000001a.
            string b0 = "0x" + bytes[i].ToString("x8");
            string b1 = "0x" + bytes[i + 1].ToString("x8");
            string b2 = "0x" + bytes[i + 2].ToString("x8");
            string b3 = "0x" + bytes[i + 3].ToString("x8");
            string b4 = "0x" + bytes[i + 4].ToString("x8");
            string b5 = "0x" + bytes[i + 5].ToString("x8");
            string b6 = "0x" + bytes[i + 6].ToString("x8");
            string b7 = "0x" + bytes[i + 7].ToString("x8");

            str.AppendLine(i.ToString("D4") + " -> " + (i + 8).ToString("D4") + ": " +
                           b0 + space +
                           b1 + space +
                           b2 + space +
                           b3 + space +
                           b4 + space +
                           b5 + space +
                           b6 + space +
                           b7 + space
                );
        }


        string overBytes = string.Empty;

        for (int o = maxLength; o < bytes.Length; ++o)
        {
            overBytes += "0x" + bytes[o].ToString("x8");
        }
        str.AppendLine(overBytes);

        return str.ToString();
    }

    // This function could return negative value 
    // that is the index of needle.
    public static int Search(byte[] haystack, byte[] needle)
    {
        for (int i = 0; i <= haystack.Length - needle.Length; ++i)
        {
            if (Match(haystack, needle, i))
            {
                return i;
            }
        }

        return -1;
    }

    private static bool Match(byte[] haystack, byte[] needle, int start)
    {
        if (needle.Length + start > haystack.Length)
        {
            return false;
        }

        for (int i = 0; i < needle.Length; i++)
        {
            if (needle[i] != haystack[i + start])
            {
                return false;
            }
        }

        return true;
    }
}
