using System;

namespace BrileVo.Common
{
    /// <summary>Base of the request objects.</summary>
    public class ReqBaseO
    {
    }
}
