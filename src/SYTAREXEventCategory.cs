/// <summary>
/// Event categories as bit flags: each member is a distinct power of two, 2^0 through 2^17, so
/// categories combine with bitwise OR into one mask.
/// </summary>
[System.Flags]
public enum SYTAREXEventCategory
{
    Exhibition = 1,
    SpecialExhibition = 2,
    OpenSpace = 4,
    Workshop = 8,
    ArtistTalk = 16,
    Lecture = 32,
    Symposium = 64,
    Concert = 128,
    LivePerformance = 256,
    Screening = 512,
    WebProject = 1024,
    KidsProgram = 2048,
    GalleryTour = 4096,
    StudyGroup = 8192,
    Emergencies = 16384,
    Catalog = 32768,
    Books = 65536,
    /// <summary>
    /// No member is zero, so an empty mask has no named value.
    /// </summary>
    Intercommunication = 131072,
}
