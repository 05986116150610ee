// Stand-in for the maker's Common.Property library, written from this program's calls: the
// editable property descriptors shown in the property list dialogs.
using System;
using System.Collections;
using System.Collections.Generic;
using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.Common.Property
{
    /// <summary>Number and text of one list value.</summary>
    public sealed class EnumValueData
    {
        internal EnumValueData(int iId, string sText)
        {
            Id = iId;
            Text = sText ?? "";
        }

        /// <summary>The number.</summary>
        public int Id { get; private set; }

        /// <summary>The text.</summary>
        public string Text { get; private set; }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>One value of a property's or grid column's value list.</summary>
    public class EnumValue
    {
        private readonly EnumValueData m_value;

        public EnumValue(int iId, string sText)
        {
            m_value = new EnumValueData(iId, sText);
        }

        /// <summary>Number and text.</summary>
        public EnumValueData Value
        {
            get { return m_value; }
        }

        public override string ToString()
        {
            return m_value.Text;
        }
    }

    /// <summary>The value list of a property or grid column.</summary>
    public class EnumValueCollection : IEnumerable
    {
        private readonly List<EnumValue> m_list = new List<EnumValue>();

        public void Add(EnumValue value)
        {
            m_list.Add(value);
        }

        public int Count
        {
            get { return m_list.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return m_list.GetEnumerator();
        }
    }

    /// <summary>
    /// An editable property: key, caption, description, value (as text), type and edit flags.
    /// </summary>
    public class Property
    {
        public Property()
        {
            UniqueID = "";
            Name = "";
            Description = "";
            Value = "";
            Editable = true;
            Visible = true;
            Type = enBasicTypes.STRING;
        }

        public Property(string sUniqueID) : this()
        {
            UniqueID = sUniqueID ?? "";
            Name = UniqueID;
        }

        public Property(string sUniqueID, string sName, string sDescription) : this(sUniqueID)
        {
            Name = sName ?? "";
            Description = sDescription ?? "";
        }

        /// <summary>Key of the property.</summary>
        public string UniqueID { get; set; }

        /// <summary>Caption shown to the user.</summary>
        public string Name { get; set; }

        /// <summary>Longer description shown to the user.</summary>
        public string Description { get; set; }

        /// <summary>The value as text.</summary>
        public string Value { get; set; }

        /// <summary>Data type of the value.</summary>
        public enBasicTypes Type { get; set; }

        /// <summary>Whether the user may change the value.</summary>
        public bool Editable { get; set; }

        /// <summary>Whether a value must be given.</summary>
        public bool Required { get; set; }

        /// <summary>Whether the property is shown.</summary>
        public bool Visible { get; set; }

        /// <summary>The allowed values (null when free).</summary>
        public EnumValueCollection EnumValues { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>A list of properties, reachable by position and by key.</summary>
    public class PropertyColl : IEnumerable
    {
        private readonly List<Property> m_list = new List<Property>();

        public void Add(Property prop)
        {
            m_list.Add(prop);
        }

        public Property this[int index]
        {
            get { return m_list[index]; }
        }

        /// <summary>The property with the given key, or null.</summary>
        public Property this[string sUniqueID]
        {
            get { return m_list.Find(delegate(Property p) { return p.UniqueID == sUniqueID; }); }
        }

        public IEnumerator GetEnumerator()
        {
            return m_list.GetEnumerator();
        }
    }
}
