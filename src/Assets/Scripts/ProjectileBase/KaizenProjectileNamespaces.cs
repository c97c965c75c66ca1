// Namespaces that Projectile_Kaizen_Stand and Projectile_Kaizen_Jump import; nothing from them is used.
namespace ICE_BASE_ELEMENT_STRUCT { }
namespace ADVANCE_OPERATOR { }
