/*
 * Builds an XML-like text in memory by string concatenation, one tag or element per line.
 * SaveToFile then optionally compresses the text, encodes it with XmlTextCodec and writes it out.
 * In buffer mode no stream is opened, so SaveToFile only transforms the buffer, which stays
 * readable through Buffer.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.IO;
using Common;

public class TinyXmlWriter
{

    private string mString = string.Empty;

    private TextWriter writer;

    //-------------------------
    public TinyXmlWriter(string filename, bool BufferMode)
    {
        if (!BufferMode)
            writer = new StreamWriter(filename);

        mString = string.Empty;

    }
    //-------------------------
    internal string Buffer
    {
        get { return mString; }
    }

    internal void WriteOpenTag(string a_tag)
    {
        mString = mString + "<" + a_tag + ">\n";
    }

    //-------------------------
    internal void WriteCloseTag(string a_tag)
    {
        mString = mString + "</" + a_tag + ">\n";
    }

    //-------------------------
    internal void WriteElement(string a_tag, float a_value)
    {
        // Invariant culture keeps a dot as the decimal separator on every device locale, so 1.5 is
        // written as 1.5, not 1,5.
        mString = mString + "<" + a_tag + ">" + a_value.ToString(CultureInfo.InvariantCulture) + "</" + a_tag + ">\n";
    }
    //-------------------------
    internal void WriteElement(string a_tag, int a_value)
    {
        mString = mString + "<" + a_tag + ">" + a_value + "</" + a_tag + ">\n";
    }

    //-------------------------
    internal void WriteElement(string a_tag, string a_value)
    {
        mString = mString + "<" + a_tag + ">" + a_value + "</" + a_tag + ">\n";
    }

    //-------------------------
    internal void WriteElement(string a_tag, bool a_value)
    {
        // Booleans are written as 1 or 0.
        mString = mString + "<" + a_tag + ">" + ((a_value == true) ? 1 : 0) + "</" + a_tag + ">\n";
    }


    //-------------------------
    internal void SaveToFile(bool a_compress)
    {
        if (a_compress)
        {
            // The compressed bytes are turned back into text with UTF-8 and marked with a [CPR]
            // prefix before encoding.
            mString = "[CPR]" + System.Text.Encoding.UTF8.GetString(ByteCompressor.Compress(System.Text.Encoding.UTF8.GetBytes(mString)));

        }

        mString = XmlTextCodec.Encode(mString);

        if (writer != null)
        {
            writer.Write(mString);
            // The stream is closed here, so each writer can save to its file only once.
            writer.Close();
        }

    }
}
