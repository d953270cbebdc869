/*
 * Each frame places this object in local X and Z from two sliders, keeping its local Y.
 */
using UnityEngine;
using UnityEngine.UI;
public class TestTerrainDeforamtion : MonoBehaviour
{
    public Slider vertSlider;
    public Slider horizSlider;

    // Update is called once per frame
    void Update()
    {
        transform.localPosition = new Vector3(horizSlider.value, transform.localPosition.y, vertSlider.value);
    }
}
