// BaseBoss.cs 和 LevelUp.cs 引用的命名空间，其中没有类型。
namespace Data
{
}

namespace Renlevia
{
}
