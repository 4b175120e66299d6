// The game's namespaces that these files name only in using-directives.
namespace Util
{
}

namespace Message.Protocol.EC
{
}

namespace SkillStruct.SkillData
{
}
