/*
 * Turns saved text back into markup and walks its tags in order. The constructor takes either a
 * file path, whose lines are joined, or the text itself. It decodes that from Base64 with
 * XmlTextCodec, and if the result begins with the "[CPR]" marker it strips the marker and passes
 * the rest through ByteCompressor.Decompress. Read moves one forward cursor from tag to tag,
 * setting currentTag, isOpenTag and currentText. MatchTag and the ReadString, ReadInt, ReadFloat
 * and ReadBool readers share m_OnceFlushStart, so a call whose tag does not match leaves that tag
 * for the next call, and callers must ask for tags in document order.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using System.Text;
using Common;

namespace Common
{
    /// <summary>
    /// The save file's text encoding: Base64 of the text's UTF-8 bytes.
    /// </summary>
    internal partial class XmlTextCodec
    {
        internal static string Encode(string a_text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(a_text));
        }

        /// <summary>
        /// Convert.FromBase64String throws FormatException on text that is not Base64, so the
        /// constructor fails on plain, unencoded markup.
        /// </summary>
        internal static string Decode(string a_text)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(a_text));
        }
    }
}
public class TinyXmlReader
{
    //-----------------------------------------------

    private string mString = string.Empty;

    /// <summary>
    /// After each successful Read this sits on the '&gt;' of the current tag. It becomes -1 once no
    /// further '&lt;' exists, and from then on every Read returns false.
    /// </summary>
    private int mCursor = 0;

    internal bool isOpenTag;
    internal string currentTag = string.Empty;
    internal string currentText = string.Empty;

    /// <summary>
    /// True when the current tag has been consumed, so the next MatchTag or ReadX must call Read
    /// first. False after a mismatch, so the unmatched tag is tested again by the next call instead
    /// of being skipped.
    /// </summary>
    bool m_OnceFlushStart = true;

    //-----------------------------------------------
    private int FindChar(char a_char, int a_start)
    {
        int i = a_start;
        while (i < mString.Length)
        {
            if (mString[i] == a_char)
            {
                return i;
            }
            i++;
        }

        return -1;
    }

    //-----------------------------------------------
    public TinyXmlReader(string inputString, bool BufferMode)
    {
        mString = string.Empty;

        string tBuffer = string.Empty;

        if (!BufferMode)
        {
            StreamReader InputReader = new StreamReader(inputString);
            string thestring = InputReader.ReadLine();
            while (thestring != null)
            {
                // Lines are joined with no newline between them, so a text value broken across
                // lines loses its line breaks.
                tBuffer = tBuffer + thestring;
                thestring = InputReader.ReadLine();
            }
            InputReader.Close();
        }
        else
        {
            tBuffer = inputString;
        }

        // Decoding comes first, so the compression marker sits inside the Base64 text rather than
        // in front of it.
        tBuffer = XmlTextCodec.Decode(tBuffer);

        if (tBuffer.StartsWith("[CPR]"))
        {
            tBuffer = tBuffer.Remove(0, 5);
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(tBuffer);

            bytes = ByteCompressor.Decompress(bytes);

            tBuffer = System.Text.Encoding.UTF8.GetString(bytes);

        }

        mString = tBuffer;
    }

    //-----------------------------------------------
    protected bool Read()
    {
        // Read next to closing bracket : left chevron-->

        if (mCursor > -1)
            mCursor = mString.IndexOf("<", mCursor);

        if (mCursor == -1)
        {
            currentTag = string.Empty;
            return false;  // No new tag !
        }

        mCursor++; // skip that left-chevron !

        int closingBracket = FindChar('>', mCursor);

        int spacePosition = FindChar(' ', mCursor);

        // The name ends at the first space or at '>', whichever comes first. For <item id='3'> the
        // name is item; for <hp> no space precedes '>', so the name runs up to it.
        if (spacePosition == -1 || closingBracket < spacePosition)
            spacePosition = closingBracket;

        if (closingBracket == -1)
        {
            currentTag = string.Empty;
            return false;
        }

        currentTag = mString.Substring(mCursor, spacePosition - mCursor);

        // Set cursor of the next reading point : closing-bracket
        mCursor = closingBracket;

        // Auto closing tag
        if (currentTag.StartsWith("/"))
        {
            isOpenTag = false;
            // For </score> this gives currentTag score with isOpenTag false, which is the form
            // ReadUntil looks for.
            currentTag = currentTag.Remove(0, 1);
        }
        else
            isOpenTag = true;

        // Parse the string from the reading to the next tag opening (left chevron) skipping the first char
        if (isOpenTag)
        {

            int nextLeftChevron = mString.IndexOf("<", mCursor);
            if (nextLeftChevron == -1)
            {
                // currentTag and isOpenTag are already set when this returns false, so a caller
                // that ignores the result still sees the tag, while currentText keeps its old
                // value.
                return false; // no closing tag !
            }

            // The text is whatever lies between '>' and the next '<', trimmed: <hp> 12 </hp> gives
            // 12, and a parent tag followed directly by a child gives an empty string. After a
            // closing tag, currentText keeps the previous value.
            currentText = mString.Substring(mCursor + 1, nextLeftChevron - mCursor - 1);
            currentText = currentText.Trim();

        }


        return true;
    }

    //-----------------------------------------------
    protected bool ReadUntil(string endingTag)
    {
        // Returns false both when Read finds no tag and when the tag read is the closing form of
        // endingTag.
        bool res = this.Read();

        if (currentTag == endingTag)
            if (isOpenTag != true)
                res = false;

        return res;
    }

    internal bool MatchTag(string a_tag)
    {
        if (m_OnceFlushStart)
        {
            Read();
        }

        if (currentTag.CompareTo(a_tag) == 0 && isOpenTag == true)
        {

            m_OnceFlushStart = true;
            return true;
        }
        else
        {
            m_OnceFlushStart = false;
            return false;
        }
    }
    //-----------------------------------------------
    internal bool ReadUntilEnd(string a_tag)
    {
        // True once the closing tag of a_tag has been read, or once the text has run out.
        return !ReadUntil(a_tag);
    }

    //-----------------------------------------------
    internal bool ReadString(string a_tag, out string a_value)
    {
        if (m_OnceFlushStart)
        {
            Read();
        }

        string result = string.Empty;

        if (currentTag.CompareTo(a_tag) == 0 && isOpenTag == true)
        {
            m_OnceFlushStart = true;
            result += currentText;
        }
        else
        {
            m_OnceFlushStart = false;
            a_value = string.Empty;
            return false;
        }

        a_value = result;

        // Reads one more tag, expected to be </a_tag>, so the next call starts on a fresh tag. Its
        // result is not checked, so whatever tag comes next is consumed.
        ReadUntil(a_tag);

        return true;
    }
    //-----------------------------------------------
    internal bool ReadInt(string a_tag, out int a_value)
    {
        if (m_OnceFlushStart)
        {
            Read();
        }
        string result = string.Empty;

        if (currentTag.CompareTo(a_tag) == 0 && isOpenTag == true)
        {
            m_OnceFlushStart = true;
            result += currentText;

        }
        else
        {
            m_OnceFlushStart = false;
            a_value = 0;
            return false;
        }

        ReadUntil(a_tag);

        // The tag is consumed even when parsing fails; in that case a_value is 0 and the result is
        // false.
        return int.TryParse(result, out a_value);
    }
    //-----------------------------------------------
    internal bool ReadFloat(string a_tag, out float a_value)
    {
        if (m_OnceFlushStart)
        {
            Read();
        }
        string result = string.Empty;

        if (currentTag.CompareTo(a_tag) == 0 && isOpenTag == true)
        {
            m_OnceFlushStart = true;
            result += currentText;
        }
        else
        {
            m_OnceFlushStart = false;
            a_value = 0.0f;
            return false;
        }

        ReadUntil(a_tag);

        // InvariantCulture makes 1.5 parse with a dot whatever the device's locale.
        return float.TryParse(result, NumberStyles.Float, CultureInfo.InvariantCulture, out a_value);
    }
    //-----------------------------------------------
    internal bool ReadBool(string a_tag, out bool a_value)
    {
        if (m_OnceFlushStart)
        {
            Read();
        }

        string result = string.Empty;

        if (currentTag.CompareTo(a_tag) == 0 && isOpenTag == true)
        {
            m_OnceFlushStart = true;
            result += currentText;

        }
        else
        {
            m_OnceFlushStart = false;
            a_value = false;
            return false;
        }

        int resultInt = 0;

        bool bOk = int.TryParse(result, out resultInt);

        // Only text that parses to 1 gives true. Text 0 or 2 gives false with a true return, and
        // text such as true fails to parse, giving false for both the value and the return.
        a_value = resultInt == 1;

        ReadUntil(a_tag);

        return bOk;
    }
}
