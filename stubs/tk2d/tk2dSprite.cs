// Stand-in for 2D Toolkit's tk2dSprite: the plain sprite, all of it in tk2dBaseSprite.
using UnityEngine;

public class tk2dSprite : tk2dBaseSprite
{
}
