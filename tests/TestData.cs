using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Tests
{
    /// <summary>Files the tests put where the program looks, and what they read back.</summary>
    internal static class TestData
    {
        /// <summary>Writes a silent 8 kHz 16-bit mono PCM WAV file of the given length.</summary>
        internal static string writeWav(string path, int milliseconds)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            int dataBytes = 8000 * 2 * milliseconds / 1000;
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                w.Write(System.Text.Encoding.ASCII.GetBytes("RIFF"));
                w.Write(36 + dataBytes);
                w.Write(System.Text.Encoding.ASCII.GetBytes("WAVEfmt "));
                w.Write(16);
                w.Write((short)1);
                w.Write((short)1);
                w.Write(8000);
                w.Write(16000);
                w.Write((short)2);
                w.Write((short)16);
                w.Write(System.Text.Encoding.ASCII.GetBytes("data"));
                w.Write(dataBytes);
                w.Write(new byte[dataBytes]);
            }
            return path;
        }

        /// <summary>Whether two paths name the same folder (case and a trailing separator aside).</summary>
        internal static bool samePath(string a, string b)
        {
            return string.Equals(a.TrimEnd('/', '\\'), b.TrimEnd('/', '\\'), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>A property as stored in the dictation's property file, or null.</summary>
        internal static string propertyOnDisk(string sWav, string sID)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.Load(sWav + ".xml");
            System.Xml.XmlNode n = doc.SelectSingleNode("/DictationProperties/Property[@Id='" + sID + "']");
            return n == null ? null : n.InnerText;
        }

        /// <summary>A private field of an object or of its base classes (a form's buttons, panels ...).</summary>
        internal static T field<T>(object o, string sName)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(sName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (fi != null)
                    return (T)fi.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, sName);
        }

        /// <summary>
        /// Calls a private method of an object (or of its base classes) as the program's event
        /// wiring does; a static one when a Type is given.
        /// </summary>
        internal static object call(object o, string sName, params object[] args)
        {
            Type tStart = o as Type ?? o.GetType();
            for (Type t = tStart; t != null; t = t.BaseType)
            {
                MethodInfo mi = t.GetMethod(sName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (mi != null)
                    return mi.Invoke(o is Type ? null : o, args);
            }
            throw new MissingMethodException(tStart.Name, sName);
        }

        /// <summary>The controls of type T within a parent, at any depth (each before its children).</summary>
        internal static IEnumerable<T> controls<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T) yield return (T)c;
                foreach (T inner in controls<T>(c)) yield return inner;
            }
        }

        /// <summary>The first control of type T within a parent (with the given text, if one is given), or null.</summary>
        internal static T findControl<T>(Control parent, string sText = null) where T : Control
        {
            return controls<T>(parent).FirstOrDefault(c => sText == null || c.Text == sText);
        }
    }
}
