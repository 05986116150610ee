using System;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
    /// <summary>
    /// This class contains handler methods that are assigned to functionalities that are
    /// enabled according to property values. This class is an internal sealed class so
    /// that it is not derived from.
    /// </summary>
    internal sealed class DictateFunctionalityHandlers
    {
        /// <summary>
        /// This is a private constructor so as not to create instances of this class
        /// </summary>
        private DictateFunctionalityHandlers()
        {
            // not to be used
        }

        /// <summary>
        /// Handler for sending now all dictation that can be sent
        /// </summary>
        internal static void sendNow()
        {
            // The trace entry is written before the try block, so it is logged even when the start
            // fails.
            Trace.LogEnter("FunctionalityHandlers", "sendNow");

            // Any exception from the check or from starting is shown to the user here instead of
            // propagating out of the command handler.
            try
            {
                // Start the DeliveryController only if it is in a state allowing
                // dictations to be transferred.
                if (DeliveryController.IsDeliveryTransferPossible)
                {
                    // Starting is skipped silently when transfer is not possible; the user gets no
                    // message in that case.
                    DeliveryController.I.start();
                }
            }
            catch (Exception exc)
            {
                // This catches every exception type, so a failed start never escapes to the
                // caller.
                ErrorHelper.ShowErrorMessage(exc);
            }
        }
    }
}
