// Stand-ins for classes of the Invector asset (outside code that can't be had here), where
// src/Invector/InvectorTypes.cs finds them. Nothing calls their members, so they have none.
namespace Invector
{
    public class Damage { }

    public class vCharacter { }
}

namespace Invector.ItemManager
{
    public class vItemSlot { }

    public class vItem { }
}
