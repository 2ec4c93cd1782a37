// UIEndEggUnlockItem.cs 引用的命名空间
namespace Data
{
}
