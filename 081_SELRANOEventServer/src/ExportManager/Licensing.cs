// The licensing helpers of this family: ExportManagerDefinition imports the namespace but uses none of its types yet.
namespace SELRANO.Generic.Util.Licensing
{
}
