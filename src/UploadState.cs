/// <summary>
/// Upload outcome codes: zero is success, negatives name specific failures, Unknown is one.
/// </summary>
public enum UploadState
{
    Success = 0,
    SizeLimitExceed = -1,
    TypeNotAllow = -2,
    FileAccessError = -3,
    NetworkError = -4,
    Unknown = 1
}
