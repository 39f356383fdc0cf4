/*
 * Keeps one lazily created shared instance, reached only through Instance, whose selectedRoles
 * list any caller can read or replace.
 */
using ZenmeNia;
using System.Collections.Generic;

public class DressupGlobalData
{
    public List<TallenorRoleEntity> selectedRoles;

    private DressupGlobalData(){}

    private static DressupGlobalData _this = null;

    public static DressupGlobalData Instance
    {
        get
        {
            if (_this == null)
            {
                _this = new DressupGlobalData();
            }
            return _this;
        }
    }
}
