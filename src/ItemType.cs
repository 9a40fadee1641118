/*
 * Kinds of item; the Spawner's enemy drops always use Carrot.
 */
namespace PELVENOR;

public enum ItemType {
    Carrot,
    Boots,
    StaminaPotion,
    HealthPotion
}
