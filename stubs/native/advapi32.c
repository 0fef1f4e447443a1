/* Stand-in for advapi32.dll (Windows): FreeSid frees a SID that userenv's stand-in made. */
#include <stdlib.h>

void *FreeSid(void *sid)
{
    free(sid);
    return NULL;
}
