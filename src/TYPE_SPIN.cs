// The game's own TYPE_SPIN: the spin kinds as AdsController names them
// (SpinController.TypeSpin).
public enum TYPE_SPIN
{
	ADS = SpinController.TypeSpin.VIDEO
}
