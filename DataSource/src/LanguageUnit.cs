/*
 * A selectable language entry. OnClick switches the background sprite and the name gradient to the
 * selected style. RemoveSelect restores the unselected style and hides the progress sprite, which
 * Start also hides.
 */
using UnityEngine;
using DataSource;

public class LanguageUnit : MonoBehaviour {
    public UISprite countryIconSprite;
    public UISprite processSprite;
    public UILabel nameLabel;
    public UISprite bgSprite;

    public GameLanguage language;

    void Start() {
        processSprite.gameObject.SetActive(false);
    }

    void Update() {
    }

    public void OnClick() {
        bgSprite.spriteName = "yuyandi1";
        // Channel values are written on a 0–255 scale and divided by 255, because Color takes
        // floats from 0 to 1.
        nameLabel.gradientTop = new Color(159.0f / 255.0f, 71.0f / 255.0f, 3.0f / 255.0f);
        nameLabel.gradientBottom = new Color(92.0f / 255.0f, 31.0f / 255.0f, 7.0f / 255.0f);
    }

    public void RemoveSelect() {
        bgSprite.spriteName = "yuyandi";
        nameLabel.gradientTop = new Color(44.0f / 255.0f, 139.0f / 255.0f, 206.0f / 255.0f);
        nameLabel.gradientBottom = new Color(9.0f / 255.0f, 82.0f / 255.0f, 168.0f / 255.0f);
        processSprite.gameObject.SetActive(false);
    }

}
