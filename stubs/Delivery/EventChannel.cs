// Stand-in for the EventChannel namespace, written from this program's calls: it is only the target of
// an alias (ECR) that the program never uses, so it only has to exist.
namespace Zentevik.GALNENIA.SpeechExec.EventChannel
{
	internal static class EventChannelMarker { }
}
