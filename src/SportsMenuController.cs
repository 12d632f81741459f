/*
 * Sets the material of the five sport buttons on the sports menu so that each shows as active or
 * disabled. Without tournament data every button gets its active material. With data, a sport is
 * shown active only when TournamentHelper reports it enabled and not yet finished; otherwise it
 * gets its disabled material.
 */
using UnityEngine;

/**
 * script for prefab
 */

public class SportsMenuController : MonoBehaviour {

    /// <summary>
    /// Each button object needs a MeshRenderer, since only its material is swapped.
    /// </summary>
    public GameObject buttonArchery;
    public GameObject buttonCycling;
    public GameObject buttonSprint;
    public GameObject buttonSwimming;
    public GameObject buttonClubThrow;

    /// <summary>
    /// Each sport has an active and a disabled material; UpdateSportsMenuGraphics picks one of the
    /// pair per button.
    /// </summary>
    public Material materialButtonArchery;
    public Material materialButtonArcheryDisabled;
    public Material materialButtonCycling;
    public Material materialButtonCyclingDisabled;
    public Material materialButtonSprint;
    public Material materialButtonSprintDisabled;
    public Material materialButtonSwimming;
    public Material materialButtonSwimmingDisabled;
    public Material materialButtonClubThrow;
    public Material materialButtonClubThrowDisabled;

	/**
     * update buttons for donw or disabled and active and setup names
     */
    public void UpdateSportsMenuGraphics(TournamentData tournamentData)
    {
        // With no tournament data nothing is checked and every sport is drawn active.
        if (tournamentData == null)
        {
            /**
             * just reset on main game
             */
            buttonArchery.GetComponent<MeshRenderer>().material = materialButtonArchery;
            buttonCycling.GetComponent<MeshRenderer>().material = materialButtonCycling;
            buttonSprint.GetComponent<MeshRenderer>().material = materialButtonSprint;
            buttonSwimming.GetComponent<MeshRenderer>().material = materialButtonSwimming;
            buttonClubThrow.GetComponent<MeshRenderer>().material = materialButtonClubThrow;
        }
        else
        {
            /**
             * set disabled just for already finished sports
             */
            if (TournamentHelper.IsSportArcheryEnabled(tournamentData) && 
                    (!TournamentHelper.IsSportArcheryFinished(tournamentData)))
            {
                // A sport is drawn disabled either when the tournament does not include it or when
                // it is already finished; the four checks below follow the same rule.
                buttonArchery.GetComponent<MeshRenderer>().material = materialButtonArchery;
            }
            else
            {
                buttonArchery.GetComponent<MeshRenderer>().material = materialButtonArcheryDisabled;
            }
            if (TournamentHelper.IsSportCyclingEnabled(tournamentData) && 
                    (!TournamentHelper.IsSportCyclingFinished(tournamentData)))
            {
                buttonCycling.GetComponent<MeshRenderer>().material = materialButtonCycling;
            }
            else
            {
                buttonCycling.GetComponent<MeshRenderer>().material = materialButtonCyclingDisabled;
            }
            if (TournamentHelper.IsSportSprintEnabled(tournamentData) && 
                    (!TournamentHelper.IsSportSprintFinished(tournamentData)))
            {
                buttonSprint.GetComponent<MeshRenderer>().material = materialButtonSprint;
            }
            else
            {
                buttonSprint.GetComponent<MeshRenderer>().material = materialButtonSprintDisabled;
            }
            if (TournamentHelper.IsSportSwimmingEnabled(tournamentData) && 
                    (!TournamentHelper.IsSportSwimmingFinished(tournamentData)))
            {
                buttonSwimming.GetComponent<MeshRenderer>().material = materialButtonSwimming;
            }
            else
            {
                buttonSwimming.GetComponent<MeshRenderer>().material = materialButtonSwimmingDisabled;
            }
            if (TournamentHelper.IsSportClubThrowEnabled(tournamentData) && 
                    (!TournamentHelper.IsSportClubThrowFinished(tournamentData)))
            {
                buttonClubThrow.GetComponent<MeshRenderer>().material = materialButtonClubThrow;
            }
            else
            {
                buttonClubThrow.GetComponent<MeshRenderer>().material = materialButtonClubThrowDisabled;
            }
        }
    }

}
