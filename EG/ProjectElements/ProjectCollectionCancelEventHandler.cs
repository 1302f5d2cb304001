namespace GARRETRA.EG.ProjectElements
{
	// By ref, so that a handler can set Cancel on the arguments the raiser reads back.
	public delegate void ProjectCollectionCancelEventHandler(object sender, ref ProjectCollectionEventArgs e);
}
