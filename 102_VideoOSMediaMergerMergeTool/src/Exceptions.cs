// ProcessSynchronous.cs and ProcessAsynchronous.cs import this namespace; the exception types they throw are in MergeToolException.cs.
namespace VideoOS.MediaMerger.MergeTool.Exceptions { }
