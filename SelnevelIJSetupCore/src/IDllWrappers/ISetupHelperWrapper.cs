using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// SetupHelperのラッピングするインターフェース
    /// </summary>
    public interface ISetupHelperWrapper : ICnwwapiWrapper, ICnwidssWrapper, ICnwiimmWrapper
    {
        /// <summary>
        /// This interface joins the Cnwwapi, Cnwidss and Cnwiimm contracts, so one implementing
        /// object must serve every member of all three. RunAs and Close are the only members it
        /// adds, and both report their result as a bool instead of an error code.
        /// </summary>
        bool RunAs();
        /// <summary>
        /// Close is declared beside RunAs, so a caller that has started the helper with RunAs
        /// should pair it with Close. Its bool result is the only sign of failure this contract
        /// gives.
        /// </summary>
        bool Close();
    }

    /// <summary>
    /// ライブラリ読み込みフラグ列挙型
    /// </summary>
    public enum LoadLibraryFlag
    {
        /// <summary>初期値</summary>
        None = 0,
        /// <summary>インポート解決なし</summary>
        DONT_RESOLVE_DLL_REFERENCES = 0x00000001,
        /// <summary> ソース コードによる発行元認証とセキュリティチェックレベル評価機能を無効、かつ使用しない </summary>
        LOAD_IGNORE_CODE_AUTHZ_LEVEL = 0x00000010,
        /// <summary>データ ファイルがロードされ、ロード先のプロセスで DLL モジュールを実行できません。</summary>
        LOAD_LIBRARY_AS_DATAFILE = 0x00000002,
        /// <summary>データ ファイルがロードされ、どのプロセスも DLL モジュールを実行できません。</summary>
        LOAD_LIBRARY_AS_DATAFILE_EXCLUSIVE = 0x00000040,
        /// <summary>イメージ リソースがロードされて、DLL モジュールとして実行することはできません。</summary>
        LOAD_LIBRARY_AS_IMAGE_RESOURCE = 0x00000020,
        /// <summary>
        /// プロセスによって DLL が直接ロードされる場合、ロードされたモジュールの依存関係は、既定の検索順序は使用されません。
        /// その代わりのプロセスの実行可能ファイルのディレクトリから検索されます。
        /// </summary>
        LOAD_LIBRARY_SEARCH_APPLICATION_DIR = 0x00000200,
        /// <summary>
        /// LOAD_WITH_ALTERED_SEARCH_PATH と共にのみ使用できます。システムディレクトリからライブラリが検索されます。
        /// このフラグは Windows 7 以降の Windows オペレーティングシステムでのみ使用できます。
        /// </summary>
        LOAD_LIBRARY_SEARCH_DEFAULT_DIRS = 0x00001000,
        /// <summary>
        /// LOAD_WITH_ALTERED_SEARCH_PATH と共にのみ使用できます。DLL 自体を含むディレクトリからライブラリは検索されます。
        /// </summary>
        LOAD_LIBRARY_SEARCH_DLL_LOAD_DIR = 0X00000100,
        /// <summary>
        /// LOAD_WITH_ALTERED_SEARCH_PATH にのみ使用できます。CSIDL_SYSTEM に関連付けられているディレクトリからライブラリは検索されます。
        /// このフラグは Windows 7 以降の Windows オペレーティングシステムでのみ使用できます。
        /// </summary>
        LOAD_LIBRARY_SEARCH_SYSTEM32 = 0x00000800,
        /// <summary>
        /// アプリケーションが AddDllDirectory を使用して追加された DLL ディレクトリおよび SetDefaultDllDirectories で明示的に設定された
        /// ディレクトリを検索されます。
        /// LOAD_WITH_ALTERED_SEARCH_PATH にのみ使用できます。
        /// </summary>
        LOAD_LIBRARY_SEARCH_USER_DIRS = 0x00000400,
        /// <summary>
        /// このモジュールを使用して、ファイルの絶対パスは、DLL の依存関係のディレクトリをロードする際の検索パスを変更します。
        /// </summary>
        LOAD_WITH_ALTERED_SEARCH_PATH = 0x00000008,
        /// <summary>指定した DLL またはモジュールを署名されたターゲットからのみロードできます</summary>
        LOAD_LIBRARY_REQUIRE_SIGNED_TARGET = 0x00000080,
        /// <summary>安全な検索順序は System, Windows, カレント, PATHの順に検索</summary>
        LOAD_LIBRARY_SAFE_CURRENT_DIRS = 0x00002000,
    }
}
