/*
 * Reads and writes upgrade attachments and the upgrade rows they belong to, through one shared
 * instance. An attachment is stored once in [UpAttachment] and linked to an upgrade version by a
 * row in [UpAttachmentRel]. Because of that, AddAttachment must run before AddAttachmentRel, which
 * takes the ID it returns. Removal only sets IsDeleted, and every version-based lookup goes
 * through AttachmentsOfVersion, which leaves such rows out; GetById does not filter them. Upgrade
 * rows are mapped with SystemUpgradeProvider.MapUpgrade, so both providers build them the same
 * way.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class SystemQuartzProvider : ProviderBase
    {
        /// <summary>
        /// Created once when the class is first used; every caller of Instance gets this same
        /// object.
        /// </summary>
        private static readonly SystemQuartzProvider _instance = new SystemQuartzProvider();

        /// <summary>
        /// The attachments of an upgrade that are not marked deleted.
        /// </summary>
        private const string AttachmentsOfVersion = "SELECT a.* FROM [UpAttachment] a INNER JOIN [UpAttachmentRel] r ON r.[AttID] = a.[ID]"
            + " WHERE r.[VersionNo] = @VersionNo AND a.[IsDeleted] = 0";

        public static SystemQuartzProvider Instance
        {
            get { return _instance; }
        }

        public UpAttachment GetById(Guid id)
        {
            return QueryOne("SELECT * FROM [UpAttachment] WHERE [ID] = @ID", Map, "@ID", id);
        }

        public List<UpAttachment> GetAllAttListByVersionNo(int versionNo)
        {
            // Sorting by target path and then file name keeps the files of one folder together.
            return Query(AttachmentsOfVersion + " ORDER BY a.[TargetPath], a.[FileName]", Map, "@VersionNo", versionNo);
        }

        public UpAttachment GetByFileName(int versionNo, string fileName, string targetPath)
        {
            // The extra conditions are appended to the WHERE of AttachmentsOfVersion, so a deleted
            // attachment with the same name and path is not returned.
            return QueryOne(AttachmentsOfVersion + " AND a.[FileName] = @FileName AND a.[TargetPath] = @TargetPath", Map,
                "@VersionNo", versionNo, "@FileName", fileName, "@TargetPath", targetPath);
        }

        public void UpdateAttStateToDelete(Guid attID)
        {
            // The row stays, and so do its links in [UpAttachmentRel]; only the version lookups
            // stop returning it.
            Execute("UPDATE [UpAttachment] SET [IsDeleted] = 1 WHERE [ID] = @ID", "@ID", attID);
        }

        /// <summary>
        /// Gives the attachment a new ID, stores it and returns the ID.
        /// </summary>
        public Guid AddAttachment(UpAttachment entity)
        {
            // The ID is made here rather than by the database, so it can be returned without
            // reading the row back; the caller's entity is changed as well.
            entity.ID = Guid.NewGuid();
            Execute("INSERT INTO [UpAttachment] ([ID], [FileName], [TargetPath], [IsDeleted]) VALUES (@ID, @FileName, @TargetPath, @IsDeleted)",
                "@ID", entity.ID, "@FileName", entity.FileName, "@TargetPath", entity.TargetPath, "@IsDeleted", entity.IsDeleted);
            return entity.ID;
        }

        public void AddAttachmentRel(int versionNo, Guid attID, int type)
        {
            Execute("INSERT INTO [UpAttachmentRel] ([VersionNo], [AttID], [Type]) VALUES (@VersionNo, @AttID, @Type)",
                "@VersionNo", versionNo, "@AttID", attID, "@Type", type);
        }

        public List<UPSystemUpgrade> GetAllSystemUpgrade()
        {
            return Query("SELECT * FROM [UPSystemUpgrade] ORDER BY [VersionNo]", SystemUpgradeProvider.MapUpgrade);
        }

        public UPSystemUpgrade GetSystemUpgradeByVersionID(int versionNo)
        {
            return QueryOne("SELECT * FROM [UPSystemUpgrade] WHERE [VersionNo] = @VersionNo", SystemUpgradeProvider.MapUpgrade, "@VersionNo", versionNo);
        }

        private static UpAttachment Map(IDataRecord r)
        {
            return new UpAttachment
            {
                ID = Value<Guid>(r["ID"]),
                FileName = Text(r["FileName"]),
                TargetPath = Text(r["TargetPath"]),
                IsDeleted = Value<bool>(r["IsDeleted"])
            };
        }
    }
}
