/*
 * Stand-in for Windows' user32.dll under Mono: exports the four calls the designer makes and
 * hands each to the static methods of Stubs.User32.User32Stub in Stubs.dll, which lies beside
 * this library, through Mono's embedding API (the mono executable exports its symbols).
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <string.h>
#include <mono/jit/jit.h>
#include <mono/metadata/appdomain.h>
#include <mono/metadata/assembly.h>
#include <mono/metadata/class.h>
#include <mono/metadata/object.h>

static void *managed(const char *name, int argc)
{
    static MonoClass *klass;
    if (klass == NULL) {
        Dl_info info;
        char path[4096];
        char *slash;
        dladdr((void *)managed, &info);
        strncpy(path, info.dli_fname, sizeof path - 16);
        path[sizeof path - 16] = '\0';
        slash = strrchr(path, '/');
        strcpy(slash ? slash + 1 : path, "Stubs.dll");
        klass = mono_class_from_name(mono_assembly_get_image(mono_domain_assembly_open(mono_domain_get(), path)),
                                     "Stubs.User32", "User32Stub");
    }
    return mono_method_get_unmanaged_thunk(mono_class_get_method_from_name(klass, name, argc));
}

void *GetWindow(void *hWnd, uint32_t cmd)
{
    static void *(*call)(void *, uint32_t, MonoObject **);
    MonoObject *exc = NULL;
    if (call == NULL)
        call = managed("GetWindow", 2);
    return call(hWnd, cmd, &exc);
}

int32_t SetWindowPos(void *hWnd, void *after, int32_t x, int32_t y, int32_t cx, int32_t cy, uint32_t flags)
{
    static int32_t (*call)(void *, void *, int32_t, int32_t, int32_t, int32_t, uint32_t, MonoObject **);
    MonoObject *exc = NULL;
    if (call == NULL)
        call = managed("SetWindowPos", 7);
    return call(hWnd, after, x, y, cx, cy, flags, &exc);
}

int32_t MoveWindow(void *hWnd, int32_t x, int32_t y, int32_t width, int32_t height, int32_t repaint)
{
    static int32_t (*call)(void *, int32_t, int32_t, int32_t, int32_t, int32_t, MonoObject **);
    MonoObject *exc = NULL;
    if (call == NULL)
        call = managed("MoveWindow", 6);
    return call(hWnd, x, y, width, height, repaint, &exc);
}

int32_t SendMessage(void *hWnd, uint32_t msg, int32_t wParam, int32_t lParam)
{
    static int32_t (*call)(void *, uint32_t, int32_t, int32_t, MonoObject **);
    MonoObject *exc = NULL;
    if (call == NULL)
        call = managed("SendMessage", 4);
    return call(hWnd, msg, wParam, lParam, &exc);
}
