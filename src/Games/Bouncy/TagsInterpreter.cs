/*
 * Maps game object roles to fixed tag strings.
 */
namespace H.Games.Bouncy
{
    public static class TagsInterpreter
    {
        public const string ball = "Tag1";
        public const string envi = "Tag3";
        public const string basket = "Tag5";
    }
}
