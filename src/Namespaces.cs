// Namespaces that scripts name in using directives but that hold no types.
namespace Data { }
namespace Controller { }
namespace Player { }
namespace Weapon { }
namespace Skill { }
namespace Dungeon { }
namespace Util { }
namespace GAME { }
