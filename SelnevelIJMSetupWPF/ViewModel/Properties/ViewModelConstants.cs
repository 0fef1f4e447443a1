namespace Selnevel.IJ.MSetup.WPF.ViewModel.Properties
{
    /// <summary>
    /// Constants of the view-model layer (analytics event and parameter names, texts); the application's
    /// constants class implements it.
    /// </summary>
    public interface IViewModelConstants
    {
        /// <summary>
        /// The static ViewModelConstants below has fallbacks for only some of these members; the
        /// rest can be read only through an assigned Constants.
        /// </summary>
        string EventParam_detail { get; }

        string EventParam_result { get; }

        string Eventname_cls_ap_search_by_printer { get; }

        string Eventname_cls_auto_pw_connect_check { get; }

        string Eventname_cls_change_ssid_start { get; }

        string Eventname_cls_failed { get; }

        string Eventname_cls_get_password_from_profile { get; }

        string Eventname_cls_select_ssid_check { get; }

        string Eventname_cls_ssidselect { get; }

        string Eventname_cls_ssidselectskip { get; }

        string Eventname_cls_start { get; }

        string Eventname_cls_success { get; }

        string Eventname_dialogview { get; }

        string Eventname_download_failed { get; }

        string Eventname_driver_install_error { get; }

        string Eventname_driver_install_nw { get; }

        string Eventname_driver_install_usb { get; }

        string Eventname_eir_install { get; }

        string Eventname_ep_printer_detect { get; }

        string Eventname_error_log1 { get; }

        string Eventname_location_access_denied { get; }

        string Eventname_pageview { get; }

        string Eventname_popupview { get; }

        string Eventname_printer_search_result { get; }

        string Eventname_search_result_list { get; }

        string Eventname_setupbegin { get; }

        string Eventname_setupend { get; }

        string Eventname_setupsuccess { get; }

        string Eventname_sgs_appclose { get; }

        string Eventname_sgs_check { get; }

        string Eventname_sgs_complete { get; }

        string Eventname_sgs_connection_error_show { get; }

        string Eventname_sgs_error_contents_download { get; }

        string Eventname_sgs_error_with_contents { get; }

        string Eventname_sgs_error_without_contents { get; }

        string Eventname_sgs_execute { get; }

        string Eventname_sgs_start { get; }

        string Eventname_sgs_status { get; }

        string Eventname_sgs_web_gs_show { get; }

        string Eventname_sgs_web_manual_show { get; }

        string Eventname_wireless_nic_state { get; }

        string NoItemString { get; }
    }

    /// <summary>
    /// Holds the constants of the view-model layer, assigned once at startup; each falls back to its own
    /// value while none is assigned.
    /// </summary>
    public static class ViewModelConstants
    {
        /// <summary>
        /// Null until assigned, and every property below then returns its fallback. Each property
        /// reads Constants again on every call, so a value read before assignment can differ from
        /// one read after it.
        /// </summary>
        public static IViewModelConstants Constants { get; set; }

        public static string EventParam_detail => Constants?.EventParam_detail ?? "detail";

        public static string EventParam_result => Constants?.EventParam_result ?? "result";

        public static string Eventname_cls_select_ssid_check => Constants?.Eventname_cls_select_ssid_check ?? "cls_select_ssid_check";

        public static string Eventname_cls_ssidselect => Constants?.Eventname_cls_ssidselect ?? "cls_ssidselect";

        public static string Eventname_cls_ssidselectskip => Constants?.Eventname_cls_ssidselectskip ?? "cls_ssidselectskip";

        public static string Eventname_download_failed => Constants?.Eventname_download_failed ?? "download_failed";

        public static string Eventname_ep_printer_detect => Constants?.Eventname_ep_printer_detect ?? "ep_printer_detect";

        /// <summary>
        /// The fallback is not the member name: "page_view" here, and likewise "popup_view" and
        /// "setup_success" below.
        /// </summary>
        public static string Eventname_pageview => Constants?.Eventname_pageview ?? "page_view";

        public static string Eventname_popupview => Constants?.Eventname_popupview ?? "popup_view";

        public static string Eventname_printer_search_result => Constants?.Eventname_printer_search_result ?? "printer_search_result";

        public static string Eventname_search_result_list => Constants?.Eventname_search_result_list ?? "search_result_list";

        public static string Eventname_setupsuccess => Constants?.Eventname_setupsuccess ?? "setup_success";

        /// <summary>
        /// Falls back to a single dash, which is shown where a value has no item.
        /// </summary>
        public static string NoItemString => Constants?.NoItemString ?? "-";
    }
}
