using System;
using Welletec.Pilot.XpsRender.External;

namespace Visualizer
{
    /// <summary>
    /// One signature place of a document as the host reads it. The date is there only when the
    /// place is signed.
    /// </summary>
    public class Signature : ISignature
    {
        public Signature(SignatureDisplayParams signatureDisplayParams)
        {
            Fio = signatureDisplayParams.SignerName;
            Role = signatureDisplayParams.Role;
            IsSigned = signatureDisplayParams.IsSigned;
            HaveSignDate = signatureDisplayParams.SignDate.HasValue;
            SignDate = signatureDisplayParams.SignDate.GetValueOrDefault();
            IsValid = signatureDisplayParams.IsValid;
            IsMine = signatureDisplayParams.CanUserSign;
        }

        public string Fio { get; private set; }
        public string Role { get; private set; }
        public bool IsSigned { get; private set; }
        public bool HaveSignDate { get; private set; }
        public DateTime SignDate { get; private set; }
        public bool IsValid { get; private set; }
        public bool IsMine { get; private set; }
    }
}
