/*
 * Enumerations for AdColony user metadata: gender, marital status and education level. Each starts
 * with Unknown at 0, the default for an unset field.
 */
using System;

namespace AdColony
{
    /// <summary>
    /// Metadata gender type.
    /// </summary>
    public enum AdMetadataGenderType
    {
        Unknown = 0,
        Male = 1,
        Female = 2,
    }

    /// <summary>
    /// Metadata marital status type.
    /// </summary>
    public enum AdMetadataMaritalStatusType
    {
        Unknown = 0,
        Single = 1,
        Married = 2,
    }

    /// <summary>
    /// Metadata education level type.
    /// </summary>
    public enum AdMetadataEducationLevelType
    {
        Unknown = 0,
        GradeSchool = 1,
        SomeHighSchool = 2,
        HighSchool = 3,
        SomeCollege = 4,
        AssociateDegree = 5,
        BachelorDegree = 6,
        GraduateDegree = 7,
    }
}
