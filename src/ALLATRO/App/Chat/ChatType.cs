/*
 * Chat channels a message can belong to; NONE is the zero default.
 */
namespace ALLATRO.App.Chat
{
    public enum ChatType
    {
        NONE,
        WORLD,
        SYSTEM,
        GAME_ROOM,
        GUILD,
        PRIVATE
    }
}
