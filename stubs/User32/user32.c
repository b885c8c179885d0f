/* Stand-in for the one function of Windows' user32.dll that Branevik.Gui's EditableListView calls, which
   Mono does not have; Mono loads it as libuser32.so from beside the program. Mono draws the list view's
   scroll bars itself and keeps their positions in managed code, so the stand-in asks ScrollBars in
   User32StandIn.dll, beside it, through the embedding API of the Mono runtime that has loaded it. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <string.h>

typedef struct MonoDomain MonoDomain;
typedef struct MonoAssembly MonoAssembly;
typedef struct MonoImage MonoImage;
typedef struct MonoClass MonoClass;
typedef struct MonoMethod MonoMethod;
typedef struct MonoObject MonoObject;

MonoDomain *mono_domain_get(void);
MonoAssembly *mono_domain_assembly_open(MonoDomain *domain, const char *name);
MonoImage *mono_assembly_get_image(MonoAssembly *assembly);
MonoClass *mono_class_from_name(MonoImage *image, const char *name_space, const char *name);
MonoMethod *mono_class_get_method_from_name(MonoClass *klass, const char *name, int param_count);
MonoObject *mono_runtime_invoke(MonoMethod *method, void *obj, void **params, MonoObject **exc);
void *mono_object_unbox(MonoObject *obj);

int GetScrollPos(void *window, int bar)
{
    static MonoDomain *domain;
    static MonoMethod *method;
    void *args[2] = { &window, &bar };
    MonoObject *exception = NULL;
    MonoObject *result;

    if (domain != mono_domain_get()) {
        Dl_info self;
        char path[4096];
        dladdr((void *)GetScrollPos, &self);
        snprintf(path, sizeof path, "%s", self.dli_fname);
        strcpy(strrchr(path, '/') + 1, "User32StandIn.dll");
        domain = mono_domain_get();
        method = mono_class_get_method_from_name(mono_class_from_name(mono_assembly_get_image(
            mono_domain_assembly_open(domain, path)), "Branevik.Stubs.User32", "ScrollBars"), "GetPosition", 2);
    }
    result = mono_runtime_invoke(method, NULL, args, &exception);
    return exception != NULL ? 0 : *(int *)mono_object_unbox(result);
}
