// Stand-in for the maker's Shared.Exceptions library, written from this program's calls: the
// product's exception classes, all derived from ExecBaseException.
using System;

namespace Zentevik.GALNENIA.SpeechExec.Shared.Exceptions
{
    /// <summary>
    /// Base of the product's exceptions. Their message is meant for the user.
    /// </summary>
    [Serializable]
    public class ExecBaseException : ApplicationException
    {
        public ExecBaseException() : base() { }
        public ExecBaseException(string message) : base(message) { }
        public ExecBaseException(string message, Exception inner) : base(message, inner) { }

        /// <summary>
        /// Follows the inner exceptions and returns the deepest one of the given type (or of a
        /// type derived from it); null when none is of that type.
        /// </summary>
        public static Exception GetDeepestInnerException(Exception ex, Type type)
        {
            Exception found = null;
            for (Exception e = ex; e != null; e = e.InnerException)
            {
                if (type == null || type.IsInstanceOfType(e))
                {
                    found = e;
                }
            }
            return found;
        }
    }

    /// <summary>No audio format could be enumerated from the audio codecs.</summary>
    [Serializable]
    public class ExACMFormatEnumInvalParam : ExecBaseException
    {
        public ExACMFormatEnumInvalParam() : base("No supported audio format is available.") { }
    }

    /// <summary>An argument was invalid.</summary>
    [Serializable]
    public class ExArgument : ExecBaseException
    {
        public ExArgument(string message) : base(message) { }
    }

    /// <summary>The audio engine failed; HResult holds its error code.</summary>
    [Serializable]
    public class ExAudioComException : ExecBaseException
    {
        public ExAudioComException(int hResult) : base("Audio error " + hResult) { HResult = hResult; }
        public ExAudioComException(int hResult, string message) : base(message) { HResult = hResult; }
    }

    /// <summary>A conversion was asked for a file that already has the target format.</summary>
    [Serializable]
    public class ExAudioFormatIdentical : ExecBaseException
    {
        public ExAudioFormatIdentical() : base("The file already has the target audio format.") { }
        public ExAudioFormatIdentical(string message) : base(message) { }
    }

    /// <summary>The target file exists already.</summary>
    [Serializable]
    public class ExFileExists : ExecBaseException
    {
        public ExFileExists(string message) : base(message) { }
        public ExFileExists(string message, string file) : base(message) { FileName = file; }
        /// <summary>The file that exists.</summary>
        public string FileName { get; private set; }
    }

    /// <summary>A file was not found.</summary>
    [Serializable]
    public class ExFileNotFound : ExecBaseException
    {
        public ExFileNotFound(string message, string file) : base(message) { FileName = file; }
        /// <summary>The file that was not found.</summary>
        public string FileName { get; private set; }
    }

    /// <summary>An internal error of the program.</summary>
    [Serializable]
    public class ExInternalError : ExecBaseException
    {
        public ExInternalError(string message) : base(message) { }
        public ExInternalError(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>The dictation property configuration file is damaged.</summary>
    [Serializable]
    public class ExInvalidPropertyConfig : ExecBaseException
    {
        public ExInvalidPropertyConfig(string message, string configFileSpec, string[] missingTags) : base(message)
        {
            CorruptDictPropConfigFileSpec = configFileSpec;
            MissingTags = missingTags ?? new string[0];
        }
        /// <summary>The damaged file.</summary>
        public string CorruptDictPropConfigFileSpec { get; private set; }
        /// <summary>The tags the file lacks.</summary>
        public string[] MissingTags { get; private set; }
    }

    /// <summary>The audio conversion interface reported an error code.</summary>
    [Serializable]
    public class ExSPCAPIError : ExecBaseException
    {
        public ExSPCAPIError(int errorCode) : base("Audio conversion error " + errorCode) { SPCAPIErrorCode = errorCode; }
        public ExSPCAPIError(int errorCode, string message) : base(message) { SPCAPIErrorCode = errorCode; }
        /// <summary>The error code (12 = target format not supported).</summary>
        public int SPCAPIErrorCode { get; private set; }
    }
}
