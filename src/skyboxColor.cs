using UnityEngine;

// For this effect to work properly, you must add a gradient skybox.
// Or create your own shader that has color properties.

public class skyboxColor : MonoBehaviour
{

    private float lerp;                      // Controls the Interpolation speed. 
    public Color colorStartA = Color.black;  // Starting color of the top of the skybox.
    public Color colorEndA = Color.black;    // Ending color of the top of the skybox.
    public Color colorStartB = Color.black;  // The starting color of the bottom skybox.
    public Color colorEndB = Color.black;    // The end color of the bottom of the skybox.
    public float duration = 1.0f;



    // Start is called before the first frame update
    void Start()
    {
        // Any hue at full saturation, with brightness between 0.5 and 1, so colours are vivid and
        // never darker than half.
        colorStartA = Random.ColorHSV(0f, 1f, 1f, 1f, 0.5f, 1f);
        colorEndA = Random.ColorHSV(0f, 1f, 1f, 1f, 0.5f, 1f);

        colorStartB = Random.ColorHSV(0f, 1f, 1f, 1f, 0.5f, 1f);
        colorEndB = Random.ColorHSV(0f, 1f, 1f, 1f, 0.5f, 1f);


    }

    // Update is called once per frame
    void Update()
    {
        // The phase wraps every 20 seconds (0.05 × 20 = 1). A drop below last frame's phase marks
        // a finished cycle. The old end becomes the new start, so the colour does not jump.
        if (lerp > Mathf.Repeat(Time.time*0.05f, 1))
        {
            colorStartA = colorEndA;
            colorEndA = Random.ColorHSV(0f, 1f, 1f, 1f, 0.5f, 1f); // Change the contents of A to a new target.

            colorStartB = colorEndB;
            colorEndB = Random.ColorHSV(0f, 1f, 1f, 1f, 0.5f, 1f); // Change the contents of B to a new target.
        }

        lerp = Mathf.Repeat(Time.time * 0.05f, 1.0f);  // Set Lerp between 0 and 1. Reset when it hits 1.

        // The skybox material must expose _Color1 and _Color2.
        RenderSettings.skybox.SetColor("_Color1", Color.Lerp(colorStartA, colorEndA, lerp));
        RenderSettings.skybox.SetColor("_Color2", Color.Lerp(colorStartB, colorEndB, lerp));


    }
}
