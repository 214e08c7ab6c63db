/*
 * Fills the labels, buttons and warning texts wired to this component with strings fetched by key
 * from LanguageManagerApp.current. Awake calls ActualizarTextos once when the object loads.
 * Because that method is public, other code can call it again to rewrite every label. Each Text
 * field receives the string whose key is spelled exactly like the field's name. Fields left empty
 * in the Inspector are skipped, so a scene can wire only the labels it actually has.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class T_userInfoEdit : MonoBehaviour {

    /// <summary>
    /// These references are set in the Inspector. Unity stores them by field name, so renaming a
    /// field drops its assignment in the scene. The lookup keys are separate string literals, so a
    /// rename must also keep the literal matching the key in the language data.
    /// </summary>
    public Text s11_label_title;
    public Text s11_label_name;
    public Text s11_check_psw;
    public Text s11_label_curr;
    public Text s11_label_new;
    public Text s11_label_conf;
    public Text s11_label_mail;
    public Text s11_label_field;
    public Text s11_btn_update;
    public Text s11_btn_cancel;
    public Text wrn_incomu_title;
    public Text wrn_incomu_info;
    public Text wrn_incomu_old;
    public Text wrn_incomu_new;
    public Text wrn_incomu_mail;
    public Text wrn_oldpsw_title;
    public Text wrn_oldpsw_info;
    public Text wrn_newpsw_title;
    public Text wrn_newpsw_info;
    public Text wrn_mailformat_title;
    public Text wrn_mailformat_info;
    public Text wrn_mailused_title;
    public Text wrn_mailused_info;
    public Text msj_3_sendmail_title;
    public Text wrn_conn_info;
    public Text wrn_connet_info;

    /// <summary>
    /// Awake runs before any Start in the scene, so the labels hold their fetched strings by the
    /// time other components' Start methods run.
    /// </summary>
    void Awake() {
        ActualizarTextos();
    }

    /// <summary>
    /// Rewrites every assigned label from scratch on each call, so calling it twice leaves the same
    /// result as calling it once for the same lookup results.
    /// </summary>
    public void ActualizarTextos(){
        // Runs on every call, not only the first one, before any of the lookups below.
        LanguageManagerApp.current.DummyInitialization();

        // Each assignment is wrapped in its own null check, so a missing reference skips only that
        // label and the rest are still filled.
        if (s11_label_title != null) {
            s11_label_title.text = LanguageManagerApp.current.GetStringSpecific("s11_label_title");
        }
        if (s11_label_name != null) {
            s11_label_name.text = LanguageManagerApp.current.GetStringSpecific("s11_label_name");
        }
        if (s11_check_psw != null) {
            s11_check_psw.text = LanguageManagerApp.current.GetStringSpecific("s11_check_psw");
        }
        if (s11_label_curr != null) {
            s11_label_curr.text = LanguageManagerApp.current.GetStringSpecific("s11_label_curr");
        }
        if (s11_label_new != null) {
            s11_label_new.text = LanguageManagerApp.current.GetStringSpecific("s11_label_new");
        }
        if (s11_label_conf != null) {
            s11_label_conf.text = LanguageManagerApp.current.GetStringSpecific("s11_label_conf");
        }
        if (s11_label_mail != null) {
            s11_label_mail.text = LanguageManagerApp.current.GetStringSpecific("s11_label_mail");
        }
        if (s11_label_field != null) {
            s11_label_field.text = LanguageManagerApp.current.GetStringSpecific("s11_label_field");
        }
        if (s11_btn_update != null) {
            s11_btn_update.text = LanguageManagerApp.current.GetStringSpecific("s11_btn_update");
        }
        if (s11_btn_cancel != null) {
            s11_btn_cancel.text = LanguageManagerApp.current.GetStringSpecific("s11_btn_cancel");
        }
        // The wrn_ group covers warning texts: incomplete fields, old and new password, mail
        // format and mail already used. They are written here even if those panels are hidden, so
        // they already hold their strings when shown.
        if (wrn_incomu_title != null) {
            wrn_incomu_title.text = LanguageManagerApp.current.GetStringSpecific("wrn_incomu_title");
        }
        if (wrn_incomu_info != null) {
            wrn_incomu_info.text = LanguageManagerApp.current.GetStringSpecific("wrn_incomu_info");
        }
        if (wrn_incomu_old != null) {
            wrn_incomu_old.text = LanguageManagerApp.current.GetStringSpecific("wrn_incomu_old");
        }
        if (wrn_incomu_new != null) {
            wrn_incomu_new.text = LanguageManagerApp.current.GetStringSpecific("wrn_incomu_new");
        }
        if (wrn_incomu_mail != null) {
            wrn_incomu_mail.text = LanguageManagerApp.current.GetStringSpecific("wrn_incomu_mail");
        }
        if (wrn_oldpsw_title != null) {
            wrn_oldpsw_title.text = LanguageManagerApp.current.GetStringSpecific("wrn_oldpsw_title");
        }
        if (wrn_oldpsw_info != null) {
            wrn_oldpsw_info.text = LanguageManagerApp.current.GetStringSpecific("wrn_oldpsw_info");
        }
        if (wrn_newpsw_title != null) {
            wrn_newpsw_title.text = LanguageManagerApp.current.GetStringSpecific("wrn_newpsw_title");
        }
        if (wrn_newpsw_info != null) {
            wrn_newpsw_info.text = LanguageManagerApp.current.GetStringSpecific("wrn_newpsw_info");
        }
        if (wrn_mailformat_title != null) {
            wrn_mailformat_title.text = LanguageManagerApp.current.GetStringSpecific("wrn_mailformat_title");
        }
        if (wrn_mailformat_info != null) {
            wrn_mailformat_info.text = LanguageManagerApp.current.GetStringSpecific("wrn_mailformat_info");
        }
        if (wrn_mailused_title != null) {
            wrn_mailused_title.text = LanguageManagerApp.current.GetStringSpecific("wrn_mailused_title");
        }
        if (wrn_mailused_info != null) {
            wrn_mailused_info.text = LanguageManagerApp.current.GetStringSpecific("wrn_mailused_info");
        }
        if (msj_3_sendmail_title != null) {
            msj_3_sendmail_title.text = LanguageManagerApp.current.GetStringSpecific("msj_3_sendmail_title");
        }
        // wrn_conn_info and wrn_connet_info are two distinct keys, each fetched under its own
        // field name.
        if (wrn_conn_info != null) {
            wrn_conn_info.text = LanguageManagerApp.current.GetStringSpecific("wrn_conn_info");
        }
        if (wrn_connet_info != null) {
            wrn_connet_info.text = LanguageManagerApp.current.GetStringSpecific("wrn_connet_info");
        }
    }

}
