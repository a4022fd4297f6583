/*
 * Fades the "ui_lbl_TapGame" label out and back in repeatedly while the game is not stopped; on an
 * object with any other name it does nothing.
 */
using UnityEngine;

public class GameStart : MonoBehaviour {

    UILabel ui_tapGame;
    string strTapShowState = "down";



    void Start() {

        if (this.name == "ui_lbl_TapGame") {
            ui_tapGame = this.GetComponent<UILabel>();
        }


    }



    void Update() {

        if (RunGameDatas.B_GAMESTOP) { return; }


        if (this.name == "ui_lbl_TapGame") {
            // Alpha moves 0.02 per frame, so each fade between 1 and 0 takes 50 frames, whatever
            // the frame rate.
            if (ui_tapGame.alpha > 0 && strTapShowState == "down") {
                ui_tapGame.alpha -= 0.02f;
                if (ui_tapGame.alpha <= 0) {
                    ui_tapGame.alpha = 0;
                    strTapShowState = "up";
                }
            }
            if (ui_tapGame.alpha < 1 && strTapShowState == "up") {
                ui_tapGame.alpha += 0.02f;
                if (ui_tapGame.alpha >= 1) {
                    ui_tapGame.alpha = 1;
                    strTapShowState = "down";
                }
            }

        }

    }



}
