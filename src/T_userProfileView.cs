/*
 * Sets the title, statistics labels, back and edit buttons and connection messages of a profile
 * view from strings fetched by key from LanguageManagerApp.current. The work is done once, in
 * Start. Each assigned Text gets the string whose key matches its field name, and unassigned
 * fields are skipped.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class T_userProfileView : MonoBehaviour {

    public Text s9_label_title;
    public Text s9_label_stats;
    public Text s9_label_rep;
    public Text s9_label_revs;
    public Text s9_label_places;
    public Text s9_label_reps;
    public Text s9_btn_back;
    public Text s9_btn_edit;
    public Text wrn_conn_info;
    public Text wrn_connet_info;

    /// <summary>
    /// Runs in Start rather than Awake, and there is no public method to run it again. These labels
    /// are written once per component, so a later change in what GetStringSpecific returns is not
    /// reflected here.
    /// </summary>
    void Start() {
        LanguageManagerApp.current.DummyInitialization();

        if (s9_label_title != null) {
            s9_label_title.text = LanguageManagerApp.current.GetStringSpecific("s9_label_title");
        }
        if (s9_label_stats != null) {
            s9_label_stats.text = LanguageManagerApp.current.GetStringSpecific("s9_label_stats");
        }
        if (s9_label_rep != null) {
            s9_label_rep.text = LanguageManagerApp.current.GetStringSpecific("s9_label_rep"); 
        }
        if (s9_label_revs != null) {
            s9_label_revs.text = LanguageManagerApp.current.GetStringSpecific("s9_label_revs");
        }
        if (s9_label_places != null) {
            s9_label_places.text = LanguageManagerApp.current.GetStringSpecific("s9_label_places");
        }
        if (s9_label_reps != null) {
            s9_label_reps.text = LanguageManagerApp.current.GetStringSpecific("s9_label_reps");
        }
        if (s9_btn_back != null) {
            s9_btn_back.text = LanguageManagerApp.current.GetStringSpecific("s9_btn_back");
        }
        if (s9_btn_edit != null) {
            s9_btn_edit.text = LanguageManagerApp.current.GetStringSpecific("s9_btn_edit");
        }
        if (wrn_conn_info != null) {
            wrn_conn_info.text = LanguageManagerApp.current.GetStringSpecific("wrn_conn_info");
        }
        if (wrn_connet_info != null) {
            wrn_connet_info.text = LanguageManagerApp.current.GetStringSpecific("wrn_connet_info");
        }
    }
}
