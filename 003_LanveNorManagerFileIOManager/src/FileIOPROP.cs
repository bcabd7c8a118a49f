/*
 * Finds the first directory entry typed PROP, reads the property section at its offset into
 * fileInfo.Property, then turns each property name that X3FTagIdTable knows into a UNICODE
 * IfdEntry added to fileInfo.IfdInfo. fileInfo.Directory must already be loaded before readProp is
 * called, because the PROP offset is taken from it.
 */
using System;
using System.Linq;
using System.IO;

namespace LanveNor.Manager.FileIOManager
{
    public class FileIOPROP
    {
        public EmReturn readProp( FileIOReadWrite fileRead, ImageFileInfo fileInfo)
        {
            EmReturn ret = EmReturn.OK;

            uint offset = 0;

            // get the position of the absolute prop section.
            ret = getPropOffset(fileInfo, ref offset);
            if (ret != EmReturn.OK)
            {
                return ret;
            }

            FileIOPropertySection propSectionIo = new FileIOPropertySection();
            
            // read the prop section file structure. 
            ret = propSectionIo.readPropertySection(fileRead, offset, fileInfo.Property);
            if (ret != EmReturn.OK)
            {
                return ret;
            }
            // copy the tag information from the PROP section info. 
            X3FTagIdTable tagIdTable = new X3FTagIdTable();
            // Names whose lookup returns NOT_EXIST are skipped; the others are added in the order
            // the section lists them.
            foreach (PropertySectionEntry entry in fileInfo.Property.entry)
            {
                uint tagid = 0;
                ret = tagIdTable.getTagId(entry.propName, ref tagid);
                if (ret != EmReturn.NOT_EXIST)
                {
                    IfdEntry ifdEntry = new IfdEntry();
                    ifdEntry.tagId = tagid;
                    ifdEntry.fieldType = EmFieldType.UNICODE;
                    // A missing value is stored as one empty string with count 1; otherwise count
                    // is the string's character count, so a value of "ABC" gives count 3.
                    if (entry.propValue == null)
                    {
                        ifdEntry.count = 1;
                        ifdEntry.Value.Add("");
                    }
                    else
                    {
                        ifdEntry.count = entry.propValue.Length;
                        ifdEntry.Value.Add(entry.propValue);
                    }
                    ifdEntry.valueOffset = entry.offsetValue;
                    fileInfo.IfdInfo.addEntry(ifdEntry);
                }
            }

            // Once the section has been read, OK is returned whether or not every name was found.
            return EmReturn.OK;
        }

        /// <summary>
        /// getting the PROP section position.
        /// </summary>
        private EmReturn getPropOffset(ImageFileInfo fileInfo, ref uint offset)
        {
            DirectorySectionEntry entry = null;

            // Only the first PROP entry is used; with none, NOT_EXIST is returned and readProp
            // stops before reading any section.
            for (int i = 0; i < fileInfo.Directory.EntriesNumber; i++)
            {
                entry = fileInfo.Directory.entry[i];
                if (entry.Type == "PROP")
                {
                    offset = entry.Offset;
                    return EmReturn.OK;
                }
            }

            return EmReturn.NOT_EXIST;
        }
    }
}
