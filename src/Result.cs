/*
 * Result wraps a list of Lead records that starts empty rather than null.
 */
using System.Collections.Generic;
using Obsalin.Models;

namespace Obsalin.Model
{
    public class Result
    {
        public List<Lead> Datas { get; set; } = new List<Lead>();
    }
}
