/// <summary>
/// Enumerations for analytics reporting of account type, gender and task type, declared twice with
/// DA_ and DC_ prefixes. Each DA_ member has a DC_ twin with the same name after the prefix and the
/// same number, so a cast through int maps one family onto the other. DCReportMode alone has no DA_
/// counterpart.
/// </summary>
public enum DAAccountType
{
    DA_Anonymous = 0,
    DA_Registered = 1,
    DA_SianWeibo = 2,
    DA_QQ = 3,
    DA_TencentWeibo = 4,
    DA_ND91 = 5,
    DA_Type1 = 6,
    DA_Type2 = 7,
    DA_Type3 = 8,
    DA_Type4 = 9,
    DA_Type5 = 10,
    DA_Type6 = 11,
    DA_Type7 = 12,
    DA_Type8 = 13,
    DA_Type9 = 14,
    DA_Type10 = 15,
}

public enum DAGender
{
    DA_UNKNOWN = 0,
    DA_MALE = 1,
    DA_FEMALE = 2,
}

public enum DATaskType
{
    DA_GuideLine = 1,
    DA_MainLine = 2,
    DA_BranchLine = 3,
    DA_Daily = 4,
    DA_Activity = 5,
    DA_Other = 6,
}

public enum DCAccountType
{
    DC_Anonymous = 0,
    DC_Registered = 1,
    DC_SianWeibo = 2,
    DC_QQ = 3,
    DC_TencentWeibo = 4,
    DC_ND91 = 5,
    DC_Type1 = 6,
    DC_Type2 = 7,
    DC_Type3 = 8,
    DC_Type4 = 9,
    DC_Type5 = 10,
    DC_Type6 = 11,
    DC_Type7 = 12,
    DC_Type8 = 13,
    DC_Type9 = 14,
    DC_Type10 = 15,
}

public enum DCGender
{
    DC_UNKNOWN = 0,
    DC_MALE = 1,
    DC_FEMALE = 2,
}

public enum DCReportMode
{
    DC_DEFAULT = 1,
    DC_AFTER_LOGIN = 2,
}

public enum DCTaskType
{
    DC_GuideLine = 1,
    DC_MainLine = 2,
    DC_BranchLine = 3,
    DC_Daily = 4,
    DC_Activity = 5,
    DC_Other = 6,
}
