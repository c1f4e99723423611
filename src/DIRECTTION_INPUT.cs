// The game's own DIRECTTION_INPUT: the eight joystick directions MoveController reads.

public enum DIRECTTION_INPUT
{
	UP,
	DOWN,
	LEFT,
	RIGHT,
	UP_LEFT,
	UP_RIGHT,
	DOWN_LEFT,
	DOWN_RIGHT
}
