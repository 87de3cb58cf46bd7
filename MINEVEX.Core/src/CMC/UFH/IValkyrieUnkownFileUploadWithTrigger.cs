/*
 * Adds to an upload request what triggered it.
 */
namespace MINEVEX.Core.CMC.UFH
{
    public interface IValkyrieUnkownFileUploadWithTrigger : IValkyrieUnkownFileUpload, IRequest
    {
        ValkyrieUnkownFileUploadTrigger UploadTrigger { get; set; }
    }
}
