namespace Fenvero.RoSyVision.Vellelix.Extern
{
    // Values are 32 bit values layed out as follows:
    //
    //   3 3 2 2 2 2 2 2 2 2 2 2 1 1 1 1 1 1 1 1 1 1
    //   1 0 9 8 7 6 5 4 3 2 1 0 9 8 7 6 5 4 3 2 1 0 9 8 7 6 5 4 3 2 1 0
    //   6 6 5 4 3 2 1 0 9 8 7 6 5 4 3 2 1 0 9 8 7 6 5 4 3 2 1 0
    //  +-+-+-+-+-+---------------------+-------------------------------+
    //  |S|R|C|N|r|         Baukasten    |              Statuscode       |
    //  +-+-+-+-+-+---------------------+-------------------------------+
    //  where
    //
    //  S - control identifyer   , if S = 1 => ERR_ value , 0 => xy_OK value
    //  R - restartable flag     , if R = 1 then this error is restartable
    //  C - control flag         , O = warning , 1 = error
    //  N - Customer Flag        , if N = 1 then customer defined error code
    //  r - reserved
    //  Baukasten - Facility code
    //  Statuscode - Error code
    //
    internal enum Error
    {
        /// <summary>
        /// The layout above describes full status words with flag and facility bits; the members
        /// here carry only the low status code, so compare a returned value against them only after
        /// that part is isolated.
        /// </summary>
        ERR_UNDEFINED = -1, // Das NEG hat keine Bedeutung !!!!

        // Allgemeine System-Returncodes (00..)
        ERR_NORMAL_C = 0, // alles in Ordnung !!!!
        /// <summary>
        /// Codes 0 to 41 are general system and file codes; the numbering has gaps (42 to 49, 57 to
        /// 67, 77 to 79), so do not assume consecutive values when mapping ranges.
        /// </summary>
        ERR_ERREXCEED_C = 1, // Anzahl Fehlermeldungen ueberschritten
        ERR_NOFILE_C = 2, // Datei existiert nicht !!!!
        ERR_OPEN_C = 3, // Datei kann nur im Update gelesen werden.
        ERR_FILEXCEED_C = 4, // Max. Anzahl Dateien ueberschritten !!!!
        ERR_ALLOC_C = 5, // Kann nicht alloc. !!!!
        ERR_PTREXCEED_C = 6, // Doppeltes openen, PTR ueberschritten !!!!
        ERR_DISKFULL_C = 7, // Kein Platz auf der Disk !!!!
        ERR_MAP_C = 8, // (mmap(2) failed.)
        ERR_ONCLOSE_C = 9, // ( onlink(2) failed. )
        ERR_VANOTINIT_C = 10, // Variable area not initialized !!!!
        ERR_ILLNAME_C = 11, // Illegal variable area name  !!!!
        ERR_ACCDENIED_C = 12, // Shared memory access denied  !!!!
        ERR_MODECONFLICT_C = 13, // Mode conflicts with file characteristics
        ERR_NOHEADER_C = 14, // Kein HEADER in der Datei vorhanden! ???
        ERR_ERRSTATISTICS_C = 15, // Nur bei TEST Statistik of worlds !!!!

        // Datei-Fehler
        ERR_FILEINCONS_C = 16, // Inkonstente Datei Status Fehler!     !!!!
        ERR_FILNOTACC_C = 17, // Datei nicht zugreifbar (gesperrt)!  !!!!
        ERR_NOMOREWDWS_C = 18, // Keine Windows mehr vorhanden !!!!!
        ERR_WDWSPANDATA_C = 19, // Illegale Windowsparameter !!!!!!!
        /// <summary>
        /// End of file is reported as a status like any error, so loops that read until this code
        /// must treat it as normal termination rather than failure.
        /// </summary>
        ERR_EOF_C = 20, // Ende des Files */
        ERR_DATAOVERRUN_C = 21, // Lesen ueber das Ende des Buffers hinaus
        ERR_INVALLEN_C = 22, // illegale Laenge in einem Feld !!!!
        ERR_AVAILSPACE_C = 23, // Speicher erschoepft
        ERR_ISFREE_C = 24, // NICHT BENUTZT.
        ERR_MAXINCL_C = 25, // Maximale Include Tiefe erreicht. !!!!
        ERR_NOTINCLUDED_C = 26, // Cobi-File nicht includiert !!!!
        ERR_FILENOTFOUND_C = 27, // File not found  !!!!
        ERR_DUPNAM_C = 28, // Duplicate attribute names!
        ERR_FORK_C = 29, // Filesystem race condition (FORK)
        ERR_BADCOORD_C = 30, // Nicht moegliche Koordinate !!!!
        ERR_QTNOHEADER_C = 31, // kein Header in der Qt-Datei!
        ERR_WRTPROTECT_C = 32, // Datei ist write_protected   !!!!!
        ERR_INVALOP_C = 33, // Ungueltige Operation ausgefuert.   !!
        ERR_NOMOREENTRIES_C = 34, // Maximum number of ptrs reached      !!
        ERR_INCONSISTENT_C = 35, // inkonsistenter Befehl , z.B.g3ptp[_adr]
        ERR_INCONSOPTION_C = 36, // Option of query call has been changed
        ERR_INCONSTOPO_C = 37, // Illegal topology of isn
        ERR_QTISOPEN_C = 38, // Quarantiele already opened
        ERR_TIMEDOUT_C = 39, // Time out occured
        ERR_MISSLOCCOORD_C = 40, // Missing Local Coordinatesystem
        ERR_UNSUCCPROC_C = 41, // Unsuccessfulprocedure

        /// <summary>
        /// Codes 50 to 56 relate to raster and record consistency.
        /// </summary>
        ERR_RIONOTINIT_C = 50, // Kein Raster -> geom. Umrechnung
        ERR_ILLRECTYPE_C = 51, // Falscher Record Typ Satzcode oder Fieldcode
        ERR_INCONSRECS_C = 52, // Inkonsistene Datensaetze
        ERR_EMPTYTOC_C = 53, // Leeres Dateiende (Toc empty)
        ERR_INVALISN_C = 54, // Attribut record isn out of life range
        ERR_NOPP_C = 55, // Mindestens ein Raster muss aufgeschlagen sein
        ERR_FILEINUSE_C = 56, // File in use due dateost lock (Sbl)

        /// <summary>
        /// Codes 68 to 76 concern sessions, pack definitions and release checks.
        /// </summary>
        ERR_NOTOPEN_C = 68, // Session wurde nicht geoeffnet
        ERR_PACKWASINIT_C = 69, // Command verletzt Initialisierungsbed.
        ERR_PACKNOTINIT_C = 70, // Command ist nicht in der PackFile def.
        ERR_INVALTYPE_C = 71, // Falscher Typ
        ERR_MISSINGSPEC_C = 72, // Fehlt. Parameter
        ERR_QTLEVEL_C = 73, // HW vom Quarantielevel zurueckgewiesen
        ERR_NOTFOUND_C = 74, // File not found
        ERR_EMPTY_C = 75, // leer
        ERR_NEWRELEASE_C = 76, // falsches RSV Release

        /// <summary>
        /// Codes 80 to 90 come from transformation and raster manipulation routines.
        /// </summary>
        ERR_SINGULAR_C = 80, // Singularitaet bei Trafoberechnung
        ERR_PPNOGEO_C = 81, // kein Raster informationen vorhanden
        ERR_WORLDSTORED_C = 82, // Achtung! World schon gespeichert
        ERR_PPNOTEXEC_C = 83, // Routine wurde nicht ausgefhrt
        ERR_PPFOUND_C = 84, // Entsprechende Manipulation !!!!!
        ERR_BADCOMBINED_C = 85, // Illegale Kombination von Befehlen
        ERR_VALEXCEED_C = 86, // Digitalwerte ueberschritten
        ERR_NOTDELETE_C = 87, // Kann nicht geloescht werden
        ERR_PPIDENTID_C = 88, // Gleiche Identifyer
        ERR_PPDIFFAPPTR_C = 89, // Verschiedene APPTR's bei Apply
        ERR_NOWORLDTRAFO_C = 90, // NO world_2_pp_trafo

        /// <summary>
        /// Message creation and deletion failures.
        /// </summary>
        ERR_AVRCREMSG_C = 91, // Error in Creation of AVR-Message
        ERR_AVRDELMSG_C = 92, // Error in Deletion of AVR-Message

        /// <summary>
        /// Codes 93 to 99 cover parameter, record and deletion states.
        /// </summary>
        ERR_INVALPAR_C = 93, // Ungueltige Parameter
        ERR_SNOTFOUND_C = 94, // Satz wurde nicht gefuden
        ERR_ALRDYOPEN_C = 95, // Datei ist bereits authmatisch geoeffnet
        ERR_ISNDELETED_C = 96, // ISN geloeschet
        ERR_DATDELETED_C = 97, // Datenobjekt ist geloescht
        /// <summary>
        /// This comment continues on the next line; the two lines describe one code.
        /// </summary>
        ERR_RECLOCKED_C = 98, // Anfaenger Status is auf lock und wird
        // automatisch geloescht
        ERR_OLDRELEASE_C = 99, // falsches RSV / altes Release !!!

        // Meldungs- Returncodes (............100..........)

        ERR_IMSGNOTINIT_C = 100, // [i_msg...] wurde nicht aufgerufen
        /// <summary>
        /// Reaching the last frame is reported as a status, so a frame loop may stop on this code
        /// without it being an error.
        /// </summary>
        ERR_NOMOREFRAMES_C = 101, // Alle Frames wurden bearbeitet
        ERR_NOSUCHFRAME_C = 102, // Msgframe ist nicht verwendet
        ERR_MSGCALLBACK_C = 103, // Umlenkung  bei call back [msg_send_request]
        ERR_MISSENV_C = 104, // Blackboard-Werte fehlen

        /// <summary>
        /// Code 105 stands alone between the message and file system groups.
        /// </summary>
        ERR_INVALFORMAT_C = 105, // Formatname-Konflikt mit ASCII oder Falsches Fieldformat

        // Returncodes bei File_System Operationen
        ERR_STATFS_C = 106, // Fehler bei stat(2) Aufruf
        /// <summary>
        /// Codes 106 and 107 come from file system operations.
        /// </summary>
        ERR_SPACELOW_C = 107, // Platzmangel bei Var-Speicher

        // Returncodes bei einzelnen Routinen der Pseudoplot-Verarbeitung
        ERR_ILLEXTREME_C = 108, // gefundenes extrem falsch !
        /// <summary>
        /// Codes 108 to 110 come from pseudoplot routines.
        /// </summary>
        ERR_VALOW_C = 109, // keine der [i_values?] > [i_maxprstan]
        ERR_EXEC_C = 110, // Execute of External Routine failed

        /// <summary>
        /// Codes 111 to 175 are a mixed block of file, symbol library, session and input codes; 148
        /// and 149 are unused in this block.
        /// </summary>
        ERR_FILESEEK_C = 111, // File can't be fseek\'ed on file
        ERR_FILEREAD_C = 112, // can't be read into buffer
        ERR_FILEVERS_C = 113, // wrong software version
        ERR_NOSUCHTAB_C = 114, // attrtab_info not present
        ERR_NOIMFKEY_C = 115, // IMFKEY_ATAB not found
        ERR_INVIMFKEY_C = 116, // Attribute-table not found
        ERR_NOSUBTABID_C = 117, // subtabid < 1 or > count of subtables
        ERR_NOKEYWORD_C = 118, // no keyword
        ERR_NOHELPAVAIL_C = 119, // no help available
        ERR_NOHELPAVAILSTR_C = 120, // no help available string support
        ERR_NOHELPAVAILNR_C = 121, // no help available in data base number
        ERR_NOHELPPOSS_C = 122, // no help for this attribute possible
        ERR_FILEALEXISTS_C = 123, // ATTRTAB alrd exists. used in expnld
        ERR_FILEALROPEN_C = 124, // File is already open
        ERR_WTRAFNOTAVAIL_C = 125, // world_trafo function not available
        ERR_FILENAMEUNSP_C = 126, // File unspecified
        ERR_NOSYMLIB_C = 127, // Symlib object not found
        ERR_SMLIBNOTFOUND_C = 128, // Symlib document not found
        ERR_NOSYMBOLAVAIL_C = 129, // Symlib object not found
        ERR_SYMBOLNOTFOUND_C = 130, // Symlib object not found
        ERR_NOSYMBOLGEOM_C = 131, // Symlib object found but no geometry
        ERR_SYMLIBMBEDIT_C = 132, // Symlib file needed for edit session
        ERR_NODIRSMLFILE_C = 133, // No directory entry in symlib file
        ERR_SMLEDITED_C = 134, // Symbol with 'version_count' 0 found
        ERR_SMLNOTEDIT_C = 135, // Symbol to be deleted not edited
        ERR_SMLNOTLOCK_C = 136, // Symbol to be edited is not locked
        ERR_SMLNOTLOCKDEL_C = 137, // Symbol to be deleted is not locked
        ERR_SMLUSERDATE_C = 138, // User date (symbol) not supported
        ERR_RASTERNOPRT_C = 139, // Kein Patch fuer gewuenschtes Raster vorhanden
        ERR_SMLNOTFOUNDBY_C = 140, // Sym.lib object not found in specific sym.lib
        ERR_PRESNOTFOUND_C = 141, // Projection not found se-ose46
        ERR_NOTREATINGISN_C = 142, // not the object itsdoi
        ERR_NOPASSATTRTAB_C = 143, // no attrtable passed
        ERR_TOMANYPP_C = 144, // too many plotparameters
        ERR_DETISNEG_C = 145, // determinant maynot be negativ (se-wolo12)
        ERR_LASSOCUT_C = 146, // zero intri after 1. lasso cut
        ERR_ATLEASTPT_C = 147, // at least 3 nodes required (se-clc10)
        /// <summary>
        /// Numbering resumes at 150 after 147; the values 148 and 149 are not defined here.
        /// </summary>
        ERR_DATANEW_C = 150, // Datafile wurde neu angelegt
        ERR_ISOPEN_C = 151, // Session Aktion
        ERR_BIFORK_C = 152, // Illegaler Fork Status von /usr/bin/cc
        ERR_NOLINE_C = 153, // Leerzeile im Sessionstring / KEW
        ERR_COLLEMPTY_C = 154, // Empty collection
        ERR_NONODES_C = 155, // No nodes
        ERR_DUPCTRLPNTS_C = 156, // Duplicate touch points
        ERR_PPID_C = 157, // Gleiche Bedienerausgabe ppid
        ERR_PROGCANCEL_C = 158, // Program cancel
        ERR_INVALLOCKPATH_C = 159, // Lock daten aus externem Pfad
        ERR_INVALINPUT_C = 160, // Ungueltige Eingabe
        ERR_SMLINCONS_C = 161, // Symlib inconsistent
        ERR_NOSML_C = 162, // No Sym. Library number table
        ERR_SMLMAXNR_C = 163, // Max. Nr. von Symbolen ueberschritten
        ERR_SMLNOCON_C = 164, // Symbol discon. File: no connection
        ERR_SMLNORECON_C = 165, // Symbol discon. File: file not reconnected
        ERR_DUPPPID_C = 166, // Duplicate ppid
        ERR_INVALSCALE_C = 167, // Illegaler Maszstab oder Skalierfaktor
        ERR_DEVISFULL_C = 168, // Plottingdev memory full
        ERR_XERROR_C = 169, // XSERVER
        ERR_UPDLOCKED_C = 170, // Upd Session locked, try again
        ERR_INBYTORDTYPE_C = 171, // Error in input byte order/type
        ERR_INVALLOCALE_C = 172, // Invalid locale
        ERR_FILEISINUSE_C = 173, // File in use in AEOSCOM
        ERR_ZIPFAILED_C = 174, // zip/unzip of attribute file failed
        ERR_UNZIPFAILED_C = 175, // unzip operation failed

        // Rst_lib Returncodes (..............200.........)
        RT_ERRSCRATCHOPEN_C = 201, // scratchfile open failed
        /// <summary>
        /// Raster library codes start at 201; 200 itself is not defined.
        /// </summary>
        RT_ERRSCRATCHWRT_C = 202, // scratchfile write failed
        RT_ERRSCRATCHREAD_C = 203, // scratchfile read failed
        RT_ERRRSTOPEN_C = 204, // rstfile open failed
        RT_ERRRSTREAD_C = 205, // rstfile read failed
        RT_ERRLEERBILD_C = 206, // try to export an empty bitmap
        RT_ERRRSTWRT_C = 207, // Fehler im Rasterfilesystem
        RT_ERRBMFWRT_C = 208, // Fehler im Clfile System

        // Basislib Returncodes (.................240...)
        BAS_INVALDATE_C = 241, // Date string is invalid
        /// <summary>
        /// Basis library codes occupy 241 to 298; 249 sits in this range although it carries the
        /// ERR prefix.
        /// </summary>
        BAS_INVALTIME_C = 242, // Time string is invalid
        BAS_INVALDELTA_C = 243, // Delta string is invalid
        BAS_INVALABSDTM_C = 244, // AbsDateTime string is invalid
        BAS_NEEDABSDATE_C = 245, // Absolute date string is valid only
        BAS_NEEDRELDATE_C = 246, // Relative date string is valid only
        BAS_VALUNDERFLOW_C = 247, // Value is to small
        BAS_INVSERDATE_C = 248, // Input serial date is invalid
        ERR_DEMOLIC_C = 249, // Installation not licenced: demo only !!
        BAS_COPYFAILED_C = 250, // Errors in bas_copyfile
        BAS_RMFAILED_C = 251, // ERrors in bas_rmfile
        BAS_ENVNOTDEF_C = 252, // Env variable not defined
        BAS_INVALLIC_C = 253, // Invalid licence token
        BAS_RSCOPEN_C = 254, // Can't access license file
        BAS_RSCSEARCH_C = 255, // Can't find license - searching ...
        BAS_NODEID_C = 256, // No a node-locked license
        BAS_TESTID_C = 257, // No a test machine
        BAS_NOEXPIRE_C = 258, // Non-expiry license
        BAS_EXPIRES_C = 259, // Expiry license - valid until ...
        /// <summary>
        /// Codes 255 to 264 include informational license messages, not only failures, so a nonzero
        /// value in this range does not by itself mean the call failed.
        /// </summary>
        BAS_LICBANNER_C = 260, // License for RoSy Vision, Compiled for ...
        BAS_LICPACK_C = 261, // Licensed packages:
        BAS_LICOK_C = 262, // License check-out ok.

        // license denied
        BAS_LICDENIED_C = 263, // License information
        BAS_NOLIC_C = 264, // Check with your system administrator.

        /// <summary>
        /// Codes 265 to 273 name measurement units rather than errors.
        /// </summary>
        BAS_UNITMM_C = 265, // Unit MILLIMETRES
        BAS_UNITCM_C = 266, // Unit CENTIMETRES
        BAS_UNITM_C = 267, // Unit METRES
        BAS_UNITKM_C = 268, // Unit KILOMETRES
        BAS_UNITINCH_C = 269, // Unit INCHES
        BAS_UNITPOINTS_C = 270, // Unit POINTS
        BAS_UNITWORLD_C = 271, // Unit WORLD
        BAS_UNITINTERN_C = 272, // Unit INTERN
        BAS_UNITPIXEL_C = 273, // Unit PIXEL

        /// <summary>
        /// Codes 274 to 278 describe clipping states.
        /// </summary>
        BAS_CLIPOFF_C = 274, // Clipping x^2+y^2 < 1 - eps ** 2
        BAS_CLIPINPWDW_C = 275, // Clipping enabled
        BAS_CLIPBOX_C = 276, // Clipping bounds of tramatrix ^2 > eps
        BAS_CLIPCTRLPTBOX_C = 277, // Clipping control_points
        BAS_CLIPCTRLPTLAS_C = 278, // Clipping control_points_lasso
        /// <summary>
        /// Codes 279 to 281 report the state of the license release thread; 281 is a success
        /// message.
        /// </summary>
        BAS_FLEXLMLOST_C = 279, // FLEXlm license release thread lost connection !
        BAS_FLEXLMLEAVE_C = 280, // FLEXlm license release thread terminating ...
        BAS_FLEXLMOK_C = 281, // FLEXlm license release thread completed ok.

        // seklisthdl access
        BAS_ILLARGLIS_C = 282, // expected lislisthdl instead of scd2lislisthdl
        /// <summary>
        /// Codes 282 to 292 report key list and environment lookup failures.
        /// </summary>
        BAS_EMPTYLIST_C = 283, // empty key-list
        BAS_AMBIGKEYNAM_C = 284, // ambiguous keyname
        BAS_ILLKEYNAM_C = 285, // illegal keyword name
        BAS_ILLSEPCHAR_C = 286, // illegal separation character
        BAS_LISTNOTALL_C = 287, // list not allocated
        BAS_INVMASKVAL_C = 288, // invalid mask value - mask not computed
        BAS_NOREGEX_C = 289, // regex support not available
        BAS_ILLFILESPEC_C = 290, // illegal file specification
        BAS_ENVILLPATH_C = 291, // path found in environment variable is too long
        BAS_ENVILLFILE_C = 292, // file found in environment variable is too long
        // bas_regex failures
        BAS_REGEXPERR_C = 293, // regex pattern has illegal syntax
        /// <summary>
        /// Codes 293 to 298 report regex, feature and expression parse failures.
        /// </summary>
        BAS_FEATDENIED_C = 294, // feature denied
        BAS_ILLNUMFORMAT_C = 295, // illegal format: at least one leading "0" required !
        BAS_SUBPROCFAILED_C = 296, // spawned subprocess failed 
        BAS_INVALEXPR_C = 297, // Invalid expression
        BAS_MISSINGBRA_C = 298, // Missing ")"
    }
}
