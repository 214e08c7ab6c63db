/*
 * Writes the labels, input placeholders, buttons and validation messages of a registration form
 * from strings fetched by key from LanguageManagerApp.current. Awake calls the public
 * ActualizarTextos once on load, and other code may call it again to refresh everything. Every
 * Text field gets the string whose key is identical to its field name. Fields not assigned in the
 * Inspector are skipped individually.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class T_userRegister : MonoBehaviour {

    /// <summary>
    /// The Inspector assigns these by field name, so renaming one clears its scene reference. The
    /// key literal in ActualizarTextos has to be kept in step by hand.
    /// </summary>
    public Text s10_label_title;
    public Text s10_label_user;
    /// <summary>
    /// The _field_ entries are Text components too, and are filled by key like the labels. Whatever
    /// they show is overwritten on every call to ActualizarTextos.
    /// </summary>
    public Text s10_field_user;
    public Text s10_label_psw;
    public Text s10_field_psw;
    public Text s10_label_conf;
    public Text s10_label_mail;
    public Text s10_field_mail;
    public Text s10_btn_cancel;
    public Text s10_btn_done;
    public Text wrn_usern_title;
    public Text wrn_usern_info;
    public Text wrn_userformat_title;
    public Text wrn_userformat_info;
    public Text wrn_confpsw_title;
    public Text wrn_confpsw_info;
    public Text wrn_mailused_title;
    public Text wrn_mailused_info;
    public Text wrn_mailformat_title;
    public Text wrn_mailformat_info;
    public Text wrn_incomt_title;
    public Text wrn_incomt_info;
    public Text wrn_incomt_usern;
    public Text wrn_incomt_psw;
    public Text wrn_incomt_mail;
    public Text msj_userreg_title;
    public Text wrn_conn_info;
    public Text wrn_connet_info;

    /// <summary>
    /// Using Awake means the form's texts are set before any Start method in the scene runs.
    /// </summary>
    void Awake() {
        ActualizarTextos();
    }

    /// <summary>
    /// Each call writes all assigned fields again from the lookup, so it can be repeated at any
    /// time with no other state to reset.
    /// </summary>
    public void ActualizarTextos(){
        // Called at the start of every refresh, before the lookups that follow.
        LanguageManagerApp.current.DummyInitialization();

        // A null reference skips only its own label; the remaining assignments still run.
        if (s10_label_title != null) {
            s10_label_title.text = LanguageManagerApp.current.GetStringSpecific("s10_label_title"); 
        }
        if (s10_label_user != null) {
            s10_label_user.text = LanguageManagerApp.current.GetStringSpecific("s10_label_user");
        }
        if (s10_field_user != null) {
            s10_field_user.text = LanguageManagerApp.current.GetStringSpecific("s10_field_user");
        }
        if (s10_label_psw != null) {
            s10_label_psw.text = LanguageManagerApp.current.GetStringSpecific("s10_label_psw");
        }
        if (s10_field_psw != null) {
            s10_field_psw.text = LanguageManagerApp.current.GetStringSpecific("s10_field_psw");
        }
        if (s10_label_conf != null) {
            s10_label_conf.text = LanguageManagerApp.current.GetStringSpecific("s10_label_conf");
        }
        if (s10_label_mail != null) {
            s10_label_mail.text = LanguageManagerApp.current.GetStringSpecific("s10_label_mail");
        }
        if (s10_field_mail != null) {
            s10_field_mail.text = LanguageManagerApp.current.GetStringSpecific("s10_field_mail");
        }
        if (s10_btn_cancel != null) {
            s10_btn_cancel.text = LanguageManagerApp.current.GetStringSpecific("s10_btn_cancel");
        }
        if (s10_btn_done != null) {
            s10_btn_done.text = LanguageManagerApp.current.GetStringSpecific("s10_btn_done");
        }
        // The wrn_ and msj_ texts belong to messages that may not be visible yet. They are filled
        // now so they are ready whenever they appear.
        if (wrn_usern_title != null) {
            wrn_usern_title.text = LanguageManagerApp.current.GetStringSpecific("wrn_usern_title");
        }
        if (wrn_usern_info != null) {
            wrn_usern_info.text = LanguageManagerApp.current.GetStringSpecific("wrn_usern_info");
        }
        if (wrn_userformat_title != null) {
            wrn_userformat_title.text = LanguageManagerApp.current.GetStringSpecific("wrn_userformat_title");
        }
        if (wrn_userformat_info != null) {
            wrn_userformat_info.text = LanguageManagerApp.current.GetStringSpecific("wrn_userformat_info");
        }
        if (wrn_confpsw_title != null) {
            wrn_confpsw_title.text = LanguageManagerApp.current.GetStringSpecific("wrn_confpsw_title");
        }
        if (wrn_confpsw_info != null) {
            wrn_confpsw_info.text = LanguageManagerApp.current.GetStringSpecific("wrn_confpsw_info");
        }
        if (wrn_mailused_title != null) {
            wrn_mailused_title.text = LanguageManagerApp.current.GetStringSpecific("wrn_mailused_title");
        }
        if (wrn_mailused_info != null) {
            wrn_mailused_info.text = LanguageManagerApp.current.GetStringSpecific("wrn_mailused_info");
        }
        if (wrn_mailformat_title != null) {
            wrn_mailformat_title.text = LanguageManagerApp.current.GetStringSpecific("wrn_mailformat_title");
        }
        if (wrn_mailformat_info != null) {
            wrn_mailformat_info.text = LanguageManagerApp.current.GetStringSpecific("wrn_mailformat_info");
        }
        if (wrn_incomt_title != null) {
            wrn_incomt_title.text = LanguageManagerApp.current.GetStringSpecific("wrn_incomt_title");
        }
        if (wrn_incomt_info != null) {
            wrn_incomt_info.text = LanguageManagerApp.current.GetStringSpecific("wrn_incomt_info");
        }
        if (wrn_incomt_usern != null) {
            wrn_incomt_usern.text = LanguageManagerApp.current.GetStringSpecific("wrn_incomt_usern");
        }
        if (wrn_incomt_psw != null) {
            wrn_incomt_psw.text = LanguageManagerApp.current.GetStringSpecific("wrn_incomt_psw");
        }
        if (wrn_incomt_mail != null) {
            wrn_incomt_mail.text = LanguageManagerApp.current.GetStringSpecific("wrn_incomt_mail");
        }
        if (msj_userreg_title != null) {
            msj_userreg_title.text = LanguageManagerApp.current.GetStringSpecific("msj_userreg_title");
        }
        // The two connection keys wrn_conn_info and wrn_connet_info are different entries, each
        // looked up under its own field name.
        if (wrn_conn_info != null) {
            wrn_conn_info.text = LanguageManagerApp.current.GetStringSpecific("wrn_conn_info");
        }
        if (wrn_connet_info != null) {
            wrn_connet_info.text = LanguageManagerApp.current.GetStringSpecific("wrn_connet_info");
        }
    }

}
