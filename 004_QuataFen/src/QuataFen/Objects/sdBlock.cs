using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    /// <summary>
    /// A block definition: named entities around the block's base point, which is the origin of
    /// their coordinates. Entities and BlockEntities are the same list.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    public class sdBlock
    {
        private List<sdBase> entities;

        public sdBlock()
        {
            LicenseManager.Validate(typeof(sdBlock));
            entities = new List<sdBase>();
        }

        public string Name { get; set; }

        /// <summary>
        /// The block's name, the same as Name.
        /// </summary>
        public string BlockName { get { return Name; } set { Name = value; } }

        /// <summary>Set once the block of an imported dimension has been moved to its elevation.</summary>
        public bool MovedToElevation { get; set; }

        public List<sdBase> Entities
        {
            get { return entities; }
            set { entities = value; }
        }

        public List<sdBase> BlockEntities
        {
            get { return entities; }
            set { entities = value; }
        }

        /// <summary>Moves every entity of the block by offset.</summary>
        public void Move(Point3D offset)
        {
            foreach (sdBase entity in entities)
                entity.Move(offset);
        }

        /// <summary>The name and the entities, after the version of this record.</summary>
        internal void WriteBinary(BinaryWriter writer)
        {
            writer.Write((short)1);
            writer.Write(Name);
            writer.Write(entities.Count);
            foreach (sdBase entity in entities)
                DrawingFile.WriteEntity(writer, entity);
        }

        internal void ReadBinary(BinaryReader reader, DrawingFile file)
        {
            DrawingFile.ReadVersion(reader);
            Name = reader.ReadString();
            entities = new List<sdBase>();
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
                entities.Add(file.ReadEntity(reader));
        }
    }
}
