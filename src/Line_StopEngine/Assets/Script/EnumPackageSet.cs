// GameData.GetPackage() 의 값
public enum EnumPackageSet
{
    PACK_2 = 2
}
