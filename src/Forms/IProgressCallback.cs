/*
 * Interface that a long task uses to report progress. Begin starts with or without a range, the
 * value moves by StepTo, StepToMax or Increment, ProgressValue reads it back, IsAborting can be
 * polled, and End closes the report.
 */
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
    /// <summary>
    ///   An interface for the IProgressCallback for nPackTransfer()
    /// </summary>
    internal interface IProgressCallback
    {
        void Begin(int minimum, int maximum);
        void Begin();
        void SetRange(int minimum, int maximum);
        void SetProgressLabel(string progressLabel);
        void StepTo(int val);
        void StepToMax();
        void Increment(int val);
        int ProgressValue { get; }
        bool IsAborting { get; }
        void End();
    }
}
