/// <summary>
/// The order sets the integer values, so append new states at the end.
/// </summary>
public enum StateNames
{
    Normal,  //normal state
    PreHunt, //enter in Yard screen
    Hunt,    //hunting
    Battle,  //battle state
    StoryBoard // Story board state
}
