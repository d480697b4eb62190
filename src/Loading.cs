/*
 * Loading-screen controller: it prepares state, shows an optional random tip and loads the scene
 * named in MotoState.NameScreen asynchronously, while spinning its own object.
 */
using System.Collections;
using UnityEngine;

public class Loading : MonoBehaviour
{
    private AsyncOperation async;

    public GameObject tipObject;

    private string[] tip;

    private void Start()
    {
        if (MotoState.NameScreen == "gameplay")
        {
            // state_moto is 1-based. If the selected bike is not owned, step down to the nearest
            // owned one; for example 4 becomes 3 when buyMoto[3] is false and buyMoto[2] is true.
            while (!MotoState.buyMoto[MotoState.state_moto - 1])
            {
                MotoState.state_moto--;
            }
        }
        if (!MotoState.check_hien_tip)
        {
            tipObject.SetActive(false);
        }
        else
        {
            tip = new string[]
            {
                "Let down enemies with high distance, you can't kill them",
                "Use nitro to speed",
                "Upgrade engine in order to travel longer",
                "When you hear police alarm, you will be caught in a few seconds later",
                "Weapons are part of game, buy the strongest weapon to complete mission",
                "When you are flying over a steep, nitrogen will increase much faster",
                "Attacking opponents on the road will help you move easier",
                "You need to strike multiple times with low-damage weapon to defeat enemy",
                "Gun is the most powerful weapon of the game, buy it and enjoy the feeling of ultimate power on the track"
            };
            // The integer Random.Range excludes its upper bound, so the result is 0..8 for nine
            // tips.
            int index = UnityEngine.Random.Range(0, tip.Length);
            GameObject.Find("Tip").GetComponent<dfLabel>().Text = "Tip: " + tip[index];
        }
        StartCoroutine(Load());
    }

    private IEnumerator Load()
    {
        async = Application.LoadLevelAsync(MotoState.NameScreen);
        yield return async;
    }

    private void Update()
    {
        // Spins at 100 degrees per second about z; deltaTime keeps the speed independent of frame
        // rate.
        transform.Rotate(0f, 0f, -100f * Time.deltaTime);
    }
}
