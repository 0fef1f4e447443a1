/*
 * Supplies the analytics event names used by the setup screens, such as the dialog_view name that
 * USetupViewModelBase sends after a message box closes. Each property is expression-bodied, so it
 * is evaluated again on every read. It asks the Constants object for the name and falls back to
 * the literal beside it. The ?? applies to the whole conditional access, so the literal is
 * returned both when Constants is null and when the object returns null for that member. Nothing
 * is cached, so replacing Constants changes what every later read returns.
 */
using System;
namespace Selnevel.IJ.USetup.ViewModel.Properties
{
    /// <summary>
    /// Every member follows one pattern, Constants?.Name ?? "literal". Adding an event therefore
    /// means adding a member to IUSetupViewModelConstants and a property here, and the property
    /// compiles only if the interface declares that member. The fallback literal need not equal the
    /// property name: Eventname_sgs_check falls back to "sgs_target_check", so callers should use
    /// the property rather than rebuild the string from its name. With Constants unset,
    /// Eventname_cls_failed yields "cls_failed". With an implementation that returns any non-null
    /// value, that value wins.
    /// </summary>
    public static class USetupViewModelConstants
    {
        /// <summary>
        /// This is the process-wide injection point, read by every property on each access. It
        /// starts null, so until something assigns it, every property returns its built-in literal,
        /// and assigning null later restores the literals. The setter is public and static, so
        /// whatever assigns it last decides the names for all screens, including screens already
        /// constructed, because nothing is copied at construction time. An implementation may
        /// override only some names by returning null from the rest, and those members then fall
        /// back one by one.
        /// </summary>
        public static IUSetupViewModelConstants Constants { get; set; }

        //以下は定数値
        //pageview
        public static string Eventname_pageview => Constants?.Eventname_pageview ?? "page_view";
        //popup
        public static string Eventname_popupview => Constants?.Eventname_popupview ?? "popup_view";
        //gadialog
        public static string Eventname_dialogview => Constants?.Eventname_dialogview ?? "dialog_view";
        //setup_begin
        public static string Eventname_setupbegin => Constants?.Eventname_setupbegin ?? "setup_begin";
        //setup_success
        public static string Eventname_setupsuccess => Constants?.Eventname_setupsuccess ?? "setup_success";
        //setup_end
        public static string Eventname_setupend => Constants?.Eventname_setupend ?? "setup_end";
        //cls_start
        public static string Eventname_cls_start => Constants?.Eventname_cls_start ?? "cls_start";
        //cls_success
        public static string Eventname_cls_success => Constants?.Eventname_cls_success ?? "cls_success";
        //cls_ssidselect
        public static string Eventname_cls_ssidselect => Constants?.Eventname_cls_ssidselect ?? "cls_ssidselect";
        //cls_ssidselectskip
        public static string Eventname_cls_ssidselectskip => Constants?.Eventname_cls_ssidselectskip ?? "cls_ssidselectskip";
        //cls_failed
        public static string Eventname_cls_failed => Constants?.Eventname_cls_failed ?? "cls_failed";
        //cls_inputpass
        public static string Eventname_cls_inputpass => Constants?.Eventname_cls_inputpass ?? "cls_inputpass";
        //cls_inputpassskip
        public static string Eventname_cls_inputpassskip => Constants?.Eventname_cls_inputpassskip ?? "cls_inputpassskip";

        //eir_install
        public static string Eventname_eir_install => Constants?.Eventname_eir_install ?? "eir_install";

        //error_log1
        public static string Eventname_error_log1 => Constants?.Eventname_error_log1 ?? "error_log1";

        //sgs_check
        public static string Eventname_sgs_check => Constants?.Eventname_sgs_check ?? "sgs_target_check";
        //sgs_execute
        public static string Eventname_sgs_execute => Constants?.Eventname_sgs_execute ?? "sgs_execute";
        //sgs_start
        public static string Eventname_sgs_start => Constants?.Eventname_sgs_start ?? "sgs_start";
        //sgs_complete
        public static string Eventname_sgs_complete => Constants?.Eventname_sgs_complete ?? "sgs_complete";
       //sgs_appclose
        public static string Eventname_sgs_appclose => Constants?.Eventname_sgs_appclose ?? "sgs_appclose";

        //sgs_error_with_contents
        public static string Eventname_sgs_error_with_contents => Constants?.Eventname_sgs_error_with_contents ?? "sgs_error_with_contents";
        //sgs_error_without_contents
        public static string Eventname_sgs_error_without_contents => Constants?.Eventname_sgs_error_without_contents ?? "sgs_error_without_contents";
        //sgs_web_manual_show
        public static string Eventname_sgs_web_manual_show => Constants?.Eventname_sgs_web_manual_show ?? "sgs_web_manual_show";
        //sgs_connection_error_show
        public static string Eventname_sgs_connection_error_show => Constants?.Eventname_sgs_connection_error_show ?? "sgs_connection_error_show";
        //sgs_web_gs_show
        public static string Eventname_sgs_web_gs_show => Constants?.Eventname_sgs_web_gs_show ?? "sgs_web_gs_show";

        //sgs_error_contents_download
        public static string Eventname_sgs_error_contents_download => Constants?.Eventname_sgs_error_contents_download ?? "sgs_error_contents_download";
        //sgs_status
        public static string Eventname_sgs_status => Constants?.Eventname_sgs_status ?? "sgs_status";

        //cls_change_ssid_start
        public static string Eventname_cls_change_ssid_start => Constants?.Eventname_cls_change_ssid_start ?? "cls_change_ssid_start";
        // cls_auto_pw_connect_check
        public static string Eventname_cls_auto_pw_connect_check => Constants?.Eventname_cls_auto_pw_connect_check ?? "cls_auto_pw_connect_check";


        //detect_target_cls_printer_result
        public static string Eventname_detect_target_cls_printer_result => Constants?.Eventname_detect_target_cls_printer_result ?? "detect_target_cls_printer_result";

        //setup_share_agreement
        public static string Eventname_setup_share_agreement => Constants?.Eventname_setup_share_agreement ?? "setup_share_agreement";

        //location_access_denied
        public static string Eventname_location_access_denied => Constants?.Eventname_location_access_denied ?? "location_access_denied";

        //unsupport_printer_detect
        public static string Eventname_unsupport_printer_detect => Constants?.Eventname_unsupport_printer_detect ?? "unsupport_printer_detect";

        //ep_printer_detect
        public static string Eventname_ep_printer_detect => Constants?.Eventname_ep_printer_detect ?? "ep_printer_detect";

        //wireless_nic_state
        public static String Eventname_wireless_nic_state => Constants?.Eventname_wireless_nic_state ?? "wireless_nic_state";

        //cls_select_ssid_check
        public static string Eventname_cls_select_ssid_check => Constants?.Eventname_cls_select_ssid_check ?? "cls_select_ssid_check";



        //driver_install_nw
        public static string Eventname_driver_install_nw => Constants?.Eventname_driver_install_nw ?? "driver_install_nw";

        //driver_install_usb
        public static string Eventname_driver_install_usb => Constants?.Eventname_driver_install_usb ?? "driver_install_usb";

        //driver_install_error
        public static string Eventname_driver_install_error => Constants?.Eventname_driver_install_error ?? "driver_install_error";


        //search_result_list
        public static string Eventname_search_result_list => Constants?.Eventname_search_result_list ?? "search_result_list";


        //epmastersetup_execute_result
        public static string Eventname_epmastersetup_execute_result => Constants?.Eventname_epmastersetup_execute_result ?? "epmastersetup_execute_result";

        //epmastersetup_fail
        public static string Eventname_epmastersetup_fail => Constants?.Eventname_epmastersetup_fail ?? "epmastersetup_fail";


        //download_failed
        public static string Eventname_download_failed => Constants?.Eventname_download_failed ?? "download_failed";
   
        //cls_ap_search_by_printer
        public static string Eventname_cls_ap_search_by_printer => Constants?.Eventname_cls_ap_search_by_printer ?? "cls_ap_search_by_printer";

        //cls_get_password_from_profile
        public static string Eventname_cls_get_password_from_profile => Constants?.Eventname_cls_get_password_from_profile ?? "cls_get_password_from_profile";
    }
}
