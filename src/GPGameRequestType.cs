/** Game request types. */
public enum GPGameRequestType
{

    /** Gift request. */
    TYPE_GIFT = 1,

    /** Wish request. */
    TYPE_WISH = 2

}
