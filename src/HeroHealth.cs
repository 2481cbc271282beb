/*
 * Tracks the player's health. Takedame lowers it within 0 to maxHealth and flashes a hit panel for
 * half a second; at zero it marks death, keeps the panel shown and calls GameManager.ShowSaveMe.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeroHealth : MonoBehaviour
{
    public GameObject panelAttacked;
    public int maxHealth;
    public int currentHealth;
    public bool isDie;
    // Use this for initialization
    void Start()
    {
        panelAttacked.SetActive(false);
        isDie = false;
        currentHealth = maxHealth;
    }

    public IEnumerator Attacked()
    {
        panelAttacked.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        // If death happened during the wait, the panel stays shown.
        if (!isDie)
        {
            panelAttacked.SetActive(false);
        }
    }
    private void FixedUpdate()
    {
        if (! isDie)
        {
            GameManager.Instance.SetTextHealth(currentHealth);
        }
    }
    /// <summary>
    /// Ignored after death; 100 health taking 130 damage clamps to 0 and counts as death.
    /// </summary>
    public void Takedame(int _dam)
    {
        if (! isDie)
        {
            currentHealth -= _dam;
            currentHealth = Mathf.Clamp(currentHealth, 0, maxHealth);
            GameManager.Instance.SetTextHealth(currentHealth);
            if (currentHealth <= 0)
            {
                isDie = true;
                GameManager.Instance.ShowSaveMe();
                panelAttacked.SetActive(true);
            }
            else
            {
                StartCoroutine(Attacked());
            }
        }

    }
}
