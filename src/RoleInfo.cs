/*
 * Exposes the worklist user role as static values; the role is fixed to Author, so IsAuthor is
 * true and IsTranscriptionist is false.
 */
namespace Zentevik.GALNENIA.SpeechExec.Worklist
{
	internal class RoleInfo
	{
        /// <summary>
        /// Private so the class is used only through its static members.
        /// </summary>
        private RoleInfo()
		{
            Trace.LogEnter("RoleInfo","RoleInfo");
        }
		
		internal static Zentevik.GALNENIA.SpeechExec.Shared.enWorklistUserRoleEnum UserRole
		{
			get
			{
				return Zentevik.GALNENIA.SpeechExec.Shared.enWorklistUserRoleEnum.Author;
			}
		}

		internal static int UserRoleAsInt
		{
			get
			{
				return (int)UserRole;
			}
		}

		internal static bool IsAuthor
		{
			get
			{
				return UserRole == Zentevik.GALNENIA.SpeechExec.Shared.enWorklistUserRoleEnum.Author;
			}
		}

		internal static bool IsTranscriptionist
		{
			get
			{
				return !IsAuthor;
			}
		}
	}
}
