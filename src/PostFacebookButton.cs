/*
 * Opens a Facebook share dialog with a general promotion. It fills the shared FacebookUnity text
 * fields, builds the dialog options from them, logs a social_button_clicked event tagged fb, then
 * shows the dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class PostFacebookButton : MonoBehaviour, IClickable {

    public float Clicked() {
        FacebookUnity.Name = "Time for Relax!";
        FacebookUnity.Description = "I'm playing an awsome game full of World War II ZOMBIES. You can check it out here!";
        FacebookUnity.Caption = "Zombie Call (Zensazo Entertainment)";
        FacebookUnity.FromGame = false;

        // The keys match the Facebook feed dialog's link, name, picture, caption and description
        // fields.
        var options = new Dictionary<string, object>();
        options.Add("link", "http://share.example/game");
        options.Add("name", FacebookUnity.Name);
        options.Add("picture", "http://share.example/picture");
        options.Add("caption", FacebookUnity.Caption);
        options.Add("description", FacebookUnity.Description);

        shareStarted = true;
        var parameters = new Dictionary<string, object>();
        parameters.Add("platform", "fb");
        FacebookCombo.logEvent("social_button_clicked", parameters);
        FacebookCombo.showFacebookShareDialog(options);

        return 0;
    }

    private bool shareStarted;
}
