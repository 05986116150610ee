/*
 * Gives each folder icon an explicit integer from 0 to 34, with no gaps. Finish, dictation
 * suspended, transcription suspended, backup, archive and pending each have a base value followed
 * by network-access and network-no-access variants; transcription suspended and pending also add
 * indented copies of those three. Because every value is set explicitly, a new member needs its
 * own unused number, and no existing name may change its number.
 */
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Resources.FolderIcons
{
    /// <summary>
    /// Do not modify, any changes MUST be reflected in WORKLIST.IMG !
    /// MUST be kept synchronized with FolderIconsEnum in Desktop.
    /// </summary>
    internal enum FolderIconsEnum
    {
        folder = 0,

        finish = 1,
        finish_network_access = 2,
        finish_network_noaccess = 3,

        local = 4,

        dictation_susp = 5,
        dictation_susp_network_access = 6,
        dictation_susp_network_noaccess = 7,

        tran_susp = 8,
        tran_susp_network_access = 9,
        tran_susp_network_noaccess = 10,
        tran_susp_indented = 11,
        tran_susp_network_access_indented = 12,
        tran_susp_network_noaccess_indented = 13,

        send = 14,
        outbox = 15,
		inbox = 16,
        inbox_indented = 17,

        backup = 18,
        backup_network_access = 19,
        backup_network_noaccess = 20,

        archive = 21,
        archive_network_access = 22,
        archive_network_noaccess = 23,

        DPM = 24,
        DPM3 = 25,
        DTS = 26,
        temp = 27,
        typist_tray = 28,

		pending = 29,
		pending_network_access = 30,
		pending_network_noaccess = 31,
		pending_indented = 32,
		pending_network_access_indented = 33,
		pending_network_noaccess_indented = 34,
    }
}
