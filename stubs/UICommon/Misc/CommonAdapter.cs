// Part of the UICommon stand-in: small helpers over the Common types (enum values, properties)
// that the UICommon dialogs read, kept in one place.
using Zentevik.GALNENIA.SpeechExec.Common.Property;

namespace Zentevik.GALNENIA.SpeechExec.UICommon
{
	/// <summary>Reads the Common enum values for the UICommon dialogs.</summary>
	internal static class CommonAdapter
	{
		/// <summary>Integer ID of an enum value.</summary>
		internal static int enumValueId(EnumValue ev)
		{
			return ev.Value.Id;
		}

		/// <summary>Display text of an enum value.</summary>
		internal static string enumValueText(EnumValue ev)
		{
			return ev.Value.Text;
		}
	}
}
