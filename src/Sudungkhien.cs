/*
 * Shield button for gameplay: it shows the remaining soluongkhien count and turns on the bike
 * controller's sudungkhien flag when clicked under the right conditions.
 */
using UnityEngine;

public class Sudungkhien : MonoBehaviour
{
    private BikeControler bikeController;

    private dfLabel numShield;

    private void Start()
    {
        GameObject.Find("NumbShield").GetComponent<dfLabel>().Text = MotoState.soluongkhien.ToString();
        bikeController = GameObject.Find("Motorcycle").GetComponent<BikeControler>();
        numShield = GameObject.Find("NumbShield").GetComponent<dfLabel>();
    }

    private void Update()
    {
        if (MotoState.soluongkhien == 0)
        {
            // The button hides itself once the count reaches 0.
            gameObject.SetActive(false);
        }
    }

    public void OnClick(dfControl control, dfMouseEventArgs mouseEvent)
    {
        // The click counts only on the ImageShield control, during GAME_PLAY, at normal time
        // scale, while no shield is already on, and after the first play; a click that passes all
        // these spends one from the count.
        if (control.name == "ImageShield" && GameOverScrip.state == GameOverScrip.GAME_PLAY && Time.timeScale == 1f && !bikeController.sudungkhien && !MotoState.checkFirstPlay)
        {
            MotoState.soluongkhien--;
            bikeController.sudungkhien = true;
            bikeController.thoigianbaove = 5f;
            numShield.Text = "" + MotoState.soluongkhien;
        }
    }
}
