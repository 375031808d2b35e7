/*
 * Fills a reward panel with text, icon and colour, shows it, adds confetti under the announcement
 * text, plays the reward sound and raises the static OnRewardAnnounce event. Hide only deactivates
 * the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardAnnouncer : MonoBehaviour {
    public Text announcementText;
    public Text chargeText;
    public Image backgroundImage;
    public Image iconImage;
    public Text confirmText;

    public GameObject confetti;

    public delegate void AnnounceEventHandler();
    public static event AnnounceEventHandler OnRewardAnnounce;

    public void Announce(string announcement, string charge, string confirm, Sprite icon, Color rewardColor)
    {
        announcementText.text = announcement;
        confirmText.text = confirm;
        iconImage.sprite = icon;
        backgroundImage.color = rewardColor;
        chargeText.text = "+" + charge;

        gameObject.SetActive(true);

        // A new confetti instance is created on each call, and Hide does not remove it.
        Instantiate(confetti, announcementText.transform);

        SoundPlayer.Instance.Play("reward");

        if (OnRewardAnnounce != null) OnRewardAnnounce();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
