/*
 * Enumerates classroom charging modes and a relation type, None or Friend.
 */
namespace MelleLin.Data
{
    public enum ClassroomChargeType
    {
        Unknown = 0,
        ChargeAllMoneyByFirstTime=1,
        ChargeAtEachCourse=2,
    }
    public enum CoupleRelationType
    {
        None=0,
        Friend=1,
    }
}
