/*
 * Localises a taco-place detail screen with the review and report popups, sort control and rating
 * caption, using strings fetched by key from LanguageManagerApp.current. Start fills every
 * assigned Text once. Most fields take the key equal to their own name. The place-type label
 * depends on DatosTacoApp.taqueriaActual, and the rating caption starts empty. Afterwards,
 * ActualizarMensajeCalificacion rewrites the rating caption when a score is chosen, and
 * ActualizarTextos(Filtro) rewrites the sort button when the order changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class T_viewTacoPlaceList : MonoBehaviour {

    /// <summary>
    /// Most fields here are filled with the key of the same name. The exceptions are
    /// s3_label_place1 (key s3_label_place1 or s3_label_place3), s2_btn_sort2 (keys s2_btn_sort1 to
    /// s2_btn_sort4), and s7_rate1 (empty or keys s7_rate2 to s7_rate5).
    /// </summary>
    public Text s3_label_place;
    public Text s3_label_place1;
    public Text s3_label_reviews;
    public Text s3_btn_report;
    public Text s3_btn_review;
    public Text s6_label_sort;
    public Text s2_btn_sort2;
    public Text pop_review_title;
    public Text pop_review_label_title;
    public Text pop_review_field_title;
    public Text pop_review_label_review;
    public Text pop_review_field_review;
    public Text s7_label_rate;
    public Text s7_rate1;
    public Text pop_review_btn_done;
    public Text wrn_revinfo_title;
    public Text wrn_revinfo_rev;
    public Text msj_okreview_title;
    public Text pop_report_title;
    public Text pop_report_reason1;
    public Text pop_report_reason2;
    public Text pop_report_reason3;
    public Text pop_report_reason4;
    public Text pop_report_btn_submit;
    public Text msj_report_title;
    public Text wrn_check_title;
    public Text wrn_check_info;
    public Text wrn_conn_title;
    public Text wrn_conn_info;
    public Text s2_lista_btn_reg;
    public Text s2_lista_btn_log;
    public Text msj_nullwrn_label;
    public Text msj_nullwrn_info;
    public Text s7_btn_done;
    public Text poput_Confirmacion_ir_TM;
    public Text Yes_go_TM;

    /// <summary>
    /// Runs once in Start. The sort button and rating caption are later changed only through the
    /// two public methods below.
    /// </summary>
    void Start() {
        LanguageManagerApp.current.DummyInitialization();

        if (s3_label_place != null) {
            s3_label_place.text = LanguageManagerApp.current.GetStringSpecific("s3_label_place"); 
        }
        // Reads the shared current place at Start time, so it must be set before this screen
        // starts. When its local equals Local.Carro, the label gets key s3_label_place3; for any
        // other value it gets s3_label_place1. A later change to the current place does not update
        // the label.
        if (DatosTacoApp.taqueriaActual.local == Local.Carro) {
            s3_label_place1.text = LanguageManagerApp.current.GetStringSpecific("s3_label_place3");
        } else {
            s3_label_place1.text = LanguageManagerApp.current.GetStringSpecific("s3_label_place1"); 
        }
        if (s3_label_reviews != null) {
            s3_label_reviews.text = LanguageManagerApp.current.GetStringSpecific("s3_label_reviews");
        }
        if (s3_btn_report != null) {
            s3_btn_report.text = LanguageManagerApp.current.GetStringSpecific("s3_btn_report");
        }
        if (s3_btn_review != null) {
            s3_btn_review.text = LanguageManagerApp.current.GetStringSpecific("s3_btn_review");
        }
        if (s6_label_sort != null) {
            s6_label_sort.text = LanguageManagerApp.current.GetStringSpecific("s6_label_sort");
        }
        // The sort button starts with key s2_btn_sort1. ActualizarTextos(Filtro) produces the same
        // key for a filter whose int value is 0, so the first text agrees with that method.
        if (s2_btn_sort2 != null) {
            s2_btn_sort2.text = LanguageManagerApp.current.GetStringSpecific("s2_btn_sort1"); 
        }
        if (pop_review_title != null) {
            pop_review_title.text = LanguageManagerApp.current.GetStringSpecific("pop_review_title"); 
        }
        if (pop_review_label_title != null) {
            pop_review_label_title.text = LanguageManagerApp.current.GetStringSpecific("pop_review_label_title"); 
        }
        if (pop_review_field_title != null) {
            pop_review_field_title.text = LanguageManagerApp.current.GetStringSpecific("pop_review_field_title"); 
        }
        if (pop_review_label_review != null) {
            pop_review_label_review.text = LanguageManagerApp.current.GetStringSpecific("pop_review_label_review");
        }
        if (pop_review_field_review != null) {
            pop_review_field_review.text = LanguageManagerApp.current.GetStringSpecific("pop_review_field_review"); 
        }
        if (s7_label_rate != null) {
            s7_label_rate.text = LanguageManagerApp.current.GetStringSpecific("s7_label_rate");
        }
        // The rating caption starts blank, matching what ActualizarMensajeCalificacion shows for a
        // score of 0.
        if (s7_rate1 != null) {
            s7_rate1.text = string.Empty;
        }
        if (pop_review_btn_done != null) {
            pop_review_btn_done.text = LanguageManagerApp.current.GetStringSpecific("pop_review_btn_done");
        }
        if (wrn_revinfo_title != null) {
            wrn_revinfo_title.text = LanguageManagerApp.current.GetStringSpecific("wrn_revinfo_title"); 
        }
        if (wrn_revinfo_rev != null) {
            wrn_revinfo_rev.text = LanguageManagerApp.current.GetStringSpecific("wrn_revinfo_rev");
        }
        if (msj_okreview_title != null) {
            msj_okreview_title.text = LanguageManagerApp.current.GetStringSpecific("msj_okreview_title");
        }
        if (pop_report_title != null) {
            pop_report_title.text = LanguageManagerApp.current.GetStringSpecific("pop_report_title"); 
        }
        if (pop_report_reason1 != null) {
            pop_report_reason1.text = LanguageManagerApp.current.GetStringSpecific("pop_report_reason1"); 
        }
        if (pop_report_reason2 != null) {
            pop_report_reason2.text = LanguageManagerApp.current.GetStringSpecific("pop_report_reason2"); 
        }
        if (pop_report_reason3 != null) {
            pop_report_reason3.text = LanguageManagerApp.current.GetStringSpecific("pop_report_reason3"); 
        }
        if (pop_report_reason4 != null) {
            pop_report_reason4.text = LanguageManagerApp.current.GetStringSpecific("pop_report_reason4"); 
        }
        if (pop_report_btn_submit != null) {
            pop_report_btn_submit.text = LanguageManagerApp.current.GetStringSpecific("pop_report_btn_submit");
        }
        if (msj_report_title != null) {
            msj_report_title.text = LanguageManagerApp.current.GetStringSpecific("msj_report_title");
        }
        if (wrn_check_title != null) {
            wrn_check_title.text = LanguageManagerApp.current.GetStringSpecific("wrn_check_title");
        }
        if (wrn_check_info != null) {
            wrn_check_info.text = LanguageManagerApp.current.GetStringSpecific("wrn_check_info"); 
        }
        if (wrn_conn_title != null) {
            wrn_conn_title.text = LanguageManagerApp.current.GetStringSpecific("wrn_conn_title");
        }
        if (wrn_conn_info != null) {
            wrn_conn_info.text = LanguageManagerApp.current.GetStringSpecific("wrn_conn_info");
        }
        if (s2_lista_btn_reg != null) {
            s2_lista_btn_reg.text = LanguageManagerApp.current.GetStringSpecific("s2_lista_btn_reg");
        }
        if (s2_lista_btn_log != null) {
            s2_lista_btn_log.text = LanguageManagerApp.current.GetStringSpecific("s2_lista_btn_log");
        }
        if (msj_nullwrn_label != null) {
            msj_nullwrn_label.text = LanguageManagerApp.current.GetStringSpecific("msj_nullwrn_label");
        }
        if (msj_nullwrn_info != null) {
            msj_nullwrn_info.text = LanguageManagerApp.current.GetStringSpecific("msj_nullwrn_info");
        }
        if (s7_btn_done != null) {
            s7_btn_done.text = LanguageManagerApp.current.GetStringSpecific("s7_btn_done");
        }
        // The confirmation popup text and its yes button are filled the same way, by keys equal to
        // their field names.
        if (poput_Confirmacion_ir_TM != null) {
            poput_Confirmacion_ir_TM.text = LanguageManagerApp.current.GetStringSpecific("poput_Confirmacion_ir_TM");
        }
        if (Yes_go_TM != null) {
            Yes_go_TM.text = LanguageManagerApp.current.GetStringSpecific("Yes_go_TM");
        }
    }

    /// <summary>
    /// Only sets the caption when s7_rate1 is assigned. Otherwise the call does nothing.
    /// </summary>
    public void ActualizarMensajeCalificacion(int calificacion) {
        if (s7_rate1 != null) {
            // Scores are offset by one against the keys. For example, 0 clears the text, 1 shows
            // s7_rate2 and 4 shows s7_rate5. A negative score or one of 5 or more matches no case
            // and leaves the current caption unchanged.
            switch (calificacion) {
                case 0:
                    s7_rate1.text = string.Empty; 
                    break;
                case 1:
                    s7_rate1.text = LanguageManagerApp.current.GetStringSpecific("s7_rate2");
                    break;
                case 2:
                    s7_rate1.text = LanguageManagerApp.current.GetStringSpecific("s7_rate3");
                    break;
                case 3:
                    s7_rate1.text = LanguageManagerApp.current.GetStringSpecific("s7_rate4");
                    break;
                case 4:
                    s7_rate1.text = LanguageManagerApp.current.GetStringSpecific("s7_rate5");
                    break;
            }
        }
    }

    /// <summary>
    /// Names the chosen order on the sort button: keys s2_btn_sort1 to s2_btn_sort4 for Best, Near,
    /// Latest and Comments.
    /// </summary>
    public void ActualizarTextos(Filtro filtro) {
        if (s2_btn_sort2 != null) {
            // The enum value is cast to int and shifted by one. A filter with int value 2 builds
            // the key s2_btn_sort3. A filter whose value lies outside 0 to 3 builds a key outside
            // the s2_btn_sort1 to s2_btn_sort4 range.
            s2_btn_sort2.text = LanguageManagerApp.current.GetStringSpecific("s2_btn_sort" + ((int)filtro + 1));
        }
    }

}
