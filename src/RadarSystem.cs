using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the living enemies around the hero: one blip each, placed by its bearing from the hero's
/// facing and its distance. Enemies past the range and blips left over are hidden.
/// </summary>
public class RadarSystem : MonoBehaviour
{
    [SerializeField]
    private Transform hero;
    [SerializeField]
    private Image[] blips;
    // World distance shown at the radar's rim.
    [SerializeField]
    private float range;

    void Update()
    {
        EnemyHealth[] enemies = System.Array.FindAll(FindObjectsOfType<EnemyHealth>(), enemy => !enemy.isDie);
        float radius = GetComponent<Image>().rectTransform.sizeDelta.x / 2;
        for (int i = 0; i < blips.Length; i++)
        {
            bool isShown = false;
            if (i < enemies.Length)
            {
                Vector3 offset = enemies[i].transform.position - hero.position;
                offset.y = 0;
                if (offset.magnitude <= range)
                {
                    // Turned into the hero's facing: straight ahead is up on the radar.
                    Vector3 local = Quaternion.Inverse(Quaternion.Euler(0, hero.eulerAngles.y, 0)) * offset;
                    blips[i].rectTransform.anchoredPosition = new Vector2(local.x, local.z) * (radius / range);
                    isShown = true;
                }
            }
            blips[i].gameObject.SetActive(isShown);
        }
    }

    void OnDisable()
    {
        foreach (Image blip in blips)
        {
            blip.gameObject.SetActive(false);
        }
    }
}
