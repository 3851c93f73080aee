/*
 * Every screen text is a Hungarian compile-time constant, so each use is inlined where it is
 * referenced, and a changed text needs a rebuild of the code that uses it.
 */
namespace MIROZA.UI
{
    /// <summary>
    /// The texts the screens show.
    /// </summary>
    public static class Strings
    {
        public const string MenuTitle = "Webshop képfeltöltő";
        public const string WebshopImageUploaderWithConfig = "Webshop képfeltöltő: beállítás";
        public const string FUIConfigViewModel_DisplayName = "Webshop képfeltöltő: beállítások";
        public const string NotConfiguredMessage = "A program még nincs beállítva. Adja meg a webshop címét.";
        public const string NotConfiguredTitle = "Beállítás szükséges";
        /// <summary>
        /// Asks the user to connect to the VPN and then restart the program.
        /// </summary>
        public const string DontHaveVpnMessage = "A webshop nem érhető el. Csatlakozzon a VPN-hez, majd indítsa újra a programot.";
        public const string DontHaveVpnMessageTitle = "Nincs VPN";
        public const string LoginFailedMessage = "A bejelentkezés nem sikerült.";
        public const string LoginFailedTitle = "Sikertelen bejelentkezés";
        public const string UserOrPassIncorrect = "Hibás e-mail cím vagy jelszó.";
        /// <summary>
        /// Ends in a colon and a space, so the error text can be appended directly; ErrorDuringSave
        /// is built the same way.
        /// </summary>
        public const string ErrorHasOccurred = "Hiba történt: ";
        /// <summary>
        /// Warns that the program closes after logout and reminds the user to drop the VPN
        /// connection; it is put as a yes/no question.
        /// </summary>
        public const string LogoutUsingVpnPrompt = "Kijelentkezés után a program bezárul. Ne felejtse el bontani a VPN-kapcsolatot. Kijelentkezik?";
        public const string LogoutUsingVpnPromptTitle = "Kijelentkezés";
        public const string DeleteButtonText_Default = "Bejelentkezési adatok törlése";
        /// <summary>
        /// The two outcomes of a URL test: reachable or not.
        /// </summary>
        public const string TestSuccessText = "Elérhető";
        public const string TestFailedText = "Nem érhető el";
        public const string UnreachableUrl = "A megadott cím nem érhető el.";
        public const string ConfigSavedSuccessfully = "A beállítások mentése sikerült.";
        public const string ConfigSavedSuccessfullyTitle = "Mentés";
        public const string ErrorDuringSave = "Hiba a mentés közben: ";
        public const string SaveErrorTitle = "Mentési hiba";
        /// <summary>
        /// Saving is refused while the URL is unreachable, matching SettingsViewModel.CanSave.
        /// </summary>
        public const string ShellViewModel_CantSave = "A webshop címe nem érhető el, a beállítás nem menthető.";
        public const string ShellViewModel_CantSave_Title = "Nem menthető";
        /// <summary>
        /// Progress step labels: fetching, comparing, processing and finishing.
        /// </summary>
        public const string FetchingImages = "Képek lekérése";
        public const string ComparingRepoImages = "Képek összehasonlítása";
        public const string Processing = "Feldolgozás";
        public const string FinalizingProcess = "Befejezés";
        public const string UseConfigDirectoryMessage = "A beállított képmappát használja?";
        public const string UseConfigDirectoryTitle = "Képmappa";
        public const string SelectDirectory = "Válassza ki a képmappát";
        /// <summary>
        /// Asks yes/no when several folders map to one item code, as 07 and 007 do once
        /// ImageService trims leading zeros; Yes puts the images in one folder, No merges the
        /// folders.
        /// </summary>
        public const string DuplicateICodeWarning = "Több mappa tartozik ugyanahhoz a cikkszámhoz. Igen: a képek egy mappába kerülnek; Nem: a mappák összevonása.";
        public const string DuplicateICodeWarningTitle = "Ismétlődő cikkszám";
        public const string UploadWarning = "A feltöltés elindul. Ne zárja be a programot.";
        public const string ErrorDuringUpload = "Hiba a feltöltés közben.";
        public const string ErrorDetailsHeader = "Részletek:";
        public const string UploadError = "Feltöltési hiba";
        public const string UploadSuccessful = "A feltöltés befejeződött.";
        public const string LogsSaved = "A hibák mentve:";
        public const string NoErrorsMessage = "Nem volt hiba a feltöltés közben.";
    }
}
