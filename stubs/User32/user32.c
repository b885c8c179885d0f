/* Stand-in for the one function of Windows' user32.dll that Branevik.Gui's EditableListView calls, which
   Mono does not have; Mono loads it as libuser32.so from beside the program. Mono draws the list view's
   scroll bars itself and keeps their positions from native code, so the stand-in reports the
   unscrolled position: the editor boxes are placed as for a list scrolled to its start. */
int GetScrollPos(void *window, int bar)
{
    (void)window;
    (void)bar;
    return 0;
}
