// Namespaces of the maker's Common library that the program only imports. A namespace exists for
// the compiler only when it holds a type, so each one here holds this marker.
namespace Zentevik.GALNENIA.SpeechExec.Common.DataCaching { internal static class NamespaceMarker { } }
namespace Zentevik.GALNENIA.SpeechExec.Common.DataCaching.WorklistDS { internal static class NamespaceMarker { } }
namespace Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.TypeConverters { internal static class NamespaceMarker { } }
