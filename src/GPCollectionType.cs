/** Collection types. */
public enum GPCollectionType
{

    /** Globally. */
    GLOBAL = 0,

    /** For friends. */
    FRIENDS = 1

}
