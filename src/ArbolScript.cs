/*
 * Shows one of five cereal models on a tree and hides the other four, choosing by a name string.
 * SwitchCerealsInTrees maps each of five exact names to one field. A name that matches no case
 * changes nothing. Null checks skip unassigned fields, so a tree can carry only some of the
 * models.
 */
using UnityEngine;

public class ArbolScript : MonoBehaviour
{
    /// <summary>
    /// These are the alternative models, and any of them may be left unassigned.
    /// </summary>
    public GameObject frutirolls, chocoronis, chocoglacs, choconubis, glacs;

 /// <summary>
 /// For example, "ronis_24" activates chocoronis and deactivates frutirolls, chocoglacs, choconubis
 /// and glacs. The order of the calls differs between cases, but each case leaves its one model on
 /// and the rest off.
 /// </summary>
 public void SwitchCerealsInTrees(string kindOfTree)
 {
     // The switch has no default branch, so an unknown name leaves whatever is active as it is.
     switch (kindOfTree)
     {
            // "FrutiRolls_24" is the only key with capitals, and case must match exactly.
            case "FrutiRolls_24":
                if (frutirolls != null)
                {
                    frutirolls.SetActive(true);
                }
                if (chocoronis != null)
                {
                    chocoronis.SetActive(false);
                }
                if (chocoglacs != null)
                {
                    chocoglacs.SetActive(false);

                }
                if (choconubis != null)
                {
                    choconubis.SetActive(false);

                }
                if (glacs != null)
                {
                    glacs.SetActive(false);

                }
                break;
            // "ronis_24" selects the chocoronis field.
            case "ronis_24":
                if (frutirolls != null)
                {
                    frutirolls.SetActive(false);
                }
                if (chocoglacs != null)
                {
                    chocoglacs.SetActive(false);
                }
                if (choconubis != null)
                {
                    choconubis.SetActive(false);

                }
                if (chocoronis != null)
                {
                    chocoronis.SetActive(true);
                }
                if (glacs != null)
                {
                    glacs.SetActive(false);

                }
                break;
            case "chocoglacs_24":
                if (frutirolls != null)
                {
                    frutirolls.SetActive(false);
                }
                if (chocoronis != null)
                {
                    chocoronis.SetActive(false);
                }
                if (chocoglacs != null)
                {
                    chocoglacs.SetActive(true);
                }
                if (choconubis != null)
                {
                    choconubis.SetActive(false);

                }
                if (glacs != null)
                {
                    glacs.SetActive(false);

                }
                break;
         // "nubis_24" selects the choconubis field.
         case "nubis_24":
                if (frutirolls != null)
                {
                    frutirolls.SetActive(false);
                }
                if (chocoglacs != null)
                {
                    chocoglacs.SetActive(false);
                }
                if (choconubis != null)
                {
                    choconubis.SetActive(true);

                }
                if (chocoronis != null)
                {
                    chocoronis.SetActive(false);
                }
                if (glacs != null)
                {
                    glacs.SetActive(false);

                }
                break;
         // The key has a 1 that the field name lacks, and the string must match as written.
         case "glacs1_24":
                if (frutirolls != null)
                {
                    frutirolls.SetActive(false);
                }
                if (chocoglacs != null)
                {
                    chocoglacs.SetActive(false);
                }
                if (choconubis != null)
                {
                    choconubis.SetActive(false);

                }
                if (chocoronis != null)
                {
                    chocoronis.SetActive(false);
                }
                if (glacs != null)
                {
                    glacs.SetActive(true);

                }
                break;
        }
    }
}
