using UnityEngine;
using UnifiedNetwork;
public class SpinProfile  {

    public float countdownFreeSpin;      //count down time hien thi cho userprofile
    public float countdownVideoSpin;    //count down xem video
    public SpinProfile() {
    }

    public SpinProfile(ByteBuf buffer) {
        // The video countdown comes first on the wire although the free-spin field is declared
        // first.
        this.countdownVideoSpin = buffer.GetInt();
        this.countdownFreeSpin = buffer.GetInt();
    }
}
