/*
 * Value type made of five string lists, three flags and an integer Util. The lists are references,
 * so copying a Filter shares them, and the Base built by the copy constructor or Clone uses the
 * same list objects as its source.
 */
using System;
using System.Collections.Generic;

namespace TORNEVAN.Project
{
    public struct Filter
    {
        public List<string> Size { get; set; }
        public List<string> Steel { get; set; }
        public List<string> FamilyID { get; set; }
        public List<string> Type { get; set; }
        public List<string> Approval { get; set; }
        public bool Etag { get; set; }
        public bool Euro { get; set; }
        public bool Active { get; set; }
        public int Util { get; set; }
    }
}
